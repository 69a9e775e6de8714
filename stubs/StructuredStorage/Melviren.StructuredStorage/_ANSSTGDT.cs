// Stand-in of the host's structured storage interop (see README), written from its callers: groups, datasets
// and attributes held in memory.
namespace Melviren.StructuredStorage
{
    /// <summary>Type classes of stored values.</summary>
    public enum _ANSSTGDT
    {
        kDTInt,
        kDTInt32,
        kDTDouble,
        kDTString,
        kDTBstr
    }
}
