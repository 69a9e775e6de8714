// Stand-in of the host's structured storage interop (see README), written from its callers: groups, datasets
// and attributes held in memory.
using System;

namespace Melviren.StructuredStorage
{
    public partial interface IStgGroupCpp : IStgAttributesCpp
    {
        IStgGroupCpp CreateSubgroup(string name);
        IStgGroupCpp GetGroup(string name);
        IStgDatasetCpp CreateDataset(string name, IStgDatatypeCpp type, int rank, IntPtr dims, bool compress);
        IStgDatasetListCpp GetDatasetList();
        void Close();
    }
}
