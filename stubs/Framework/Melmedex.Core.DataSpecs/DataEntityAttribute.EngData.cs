// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataEntityAttribute
    {
        public bool IsPersistent { get; set; }
        public int Version { get; set; }
    }
}
