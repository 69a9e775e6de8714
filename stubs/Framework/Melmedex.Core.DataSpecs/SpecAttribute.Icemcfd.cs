// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        /// <summary>The name the property shows under.</summary>
        public string Label { get; set; }
        /// <summary>The group of properties it shows in.</summary>
        public string Group { get; set; }
    }
}
