// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        /// <summary>How the properties view shows the value (e.g. "Dropdown").</summary>
        public string Presentation { get; set; }
    }
}
