// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class VisibilityAttribute
    {
        /// <summary>The feature flag the operation shows under.</summary>
        public string Feature { get; set; }
    }
}
