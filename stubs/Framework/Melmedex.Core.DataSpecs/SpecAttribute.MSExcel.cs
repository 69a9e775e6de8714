// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public string DeprecatedAlias { get; set; }

        /// <summary>A condition on the other properties under which this one is shown, e.g. "State == 'Error'".</summary>
        public string Context { get; set; }
    }
}
