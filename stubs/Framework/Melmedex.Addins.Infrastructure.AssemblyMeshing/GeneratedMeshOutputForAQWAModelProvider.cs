// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    /// <summary>A meshing cell's offer of its generated mesh to an AQWA model cell.</summary>
    [DataEntity("GeneratedMeshOutputForAQWAModelProvider")]
    public partial class GeneratedMeshOutputForAQWAModelProvider : DataTransferProvider
    {
        public GeneratedMeshOutputForAQWAModelProvider(string name, DataObjectContainer container) : base(name, container) { }
    }
}
