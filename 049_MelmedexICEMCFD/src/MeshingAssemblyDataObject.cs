using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
namespace Melmedex.ICEMCFD
{
    // DataObject class representing a mesh assembly
    [DataEntity("MeshingAssemblyTransferType", Exposure = ExposureLevel.none)]
    internal class MeshingAssemblyDataObject : MeshingDataObject
    {
        // Constructor
        public MeshingAssemblyDataObject(string name, DataObjectContainer container) : base(name,container) {}
    }
}
