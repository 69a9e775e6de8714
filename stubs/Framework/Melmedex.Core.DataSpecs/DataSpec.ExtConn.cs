// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        public string Group { get; set; }
        public SpecAccess Access { get; set; }
        public bool IsParameterizable { get; set; }
    }
}
