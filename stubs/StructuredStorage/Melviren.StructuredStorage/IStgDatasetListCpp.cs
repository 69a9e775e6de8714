// Stand-in of the host's structured storage interop (see README), written from its callers: groups, datasets
// and attributes held in memory.
namespace Melviren.StructuredStorage
{
    public partial interface IStgDatasetListCpp
    {
        ulong Length { get; }
        IStgDatasetCpp GetItem(uint index);
    }
}
