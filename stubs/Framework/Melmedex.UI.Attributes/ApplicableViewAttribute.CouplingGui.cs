// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class ApplicableViewAttribute
    {
        public ApplicableViewAttribute() { }

        /// <summary>The layout (container type) of the tab the operation applies to.</summary>
        public string TabSourceType { get; set; }
    }
}
