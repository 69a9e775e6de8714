/*
 * Declares a hidden, private data-transfer provider entity that holds three data references, a
 * unit system name and a version number. Both constructors pass their arguments to the
 * DataTransferProvider base and then set TransferDataObject to the entity's own data reference. As
 * a result, the object this provider offers for transfer is itself.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.DataTransfer;


namespace Melmedex.Meshing.Core.DataModel
{
    [DataEntity("MeshingGeneratedMeshOutputProvider",
       Usage = SpecUsage.Private,
       Exposure = ExposureLevel.Hidden)]
    public class MeshingGeneratedMeshOutputProvider : DataTransferProvider
    {
        [Spec(Usage = SpecUsage.Private,
          Access = SpecAccess.Private,
          Exposure = ExposureLevel.Topcaller)]
        public DataReference PMDBFile;


        [Spec(Usage = SpecUsage.Private,
          Access = SpecAccess.Private,
          Exposure = ExposureLevel.Topcaller)]
        public DataReference ACMOFile;


        [Spec(Usage = SpecUsage.Private,
          Access = SpecAccess.Private,
          Exposure = ExposureLevel.Topcaller)]
        public DataReference Mechdb;

        /// <summary>
        /// Unlike the reference fields and VersionNumber, UnitSystem is exposed as Hidden rather
        /// than Topcaller.
        /// </summary>
        [Spec(Usage = SpecUsage.Private,
          Access = SpecAccess.Private,
          Exposure = ExposureLevel.Hidden)]
        public string UnitSystem;

        /// <summary>
        /// Starts at 1 for each new instance unless the spec system assigns another value.
        /// </summary>
        [Spec(Usage = SpecUsage.Private,
          Access = SpecAccess.Private,
          Exposure = ExposureLevel.Topcaller)]
        public int VersionNumber = 1;

        public MeshingGeneratedMeshOutputProvider(string name)
            : base(name)
        {
            TransferDataObject = GetDataReference();
        }

        public MeshingGeneratedMeshOutputProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
            TransferDataObject = GetDataReference();
        }
    }
}
