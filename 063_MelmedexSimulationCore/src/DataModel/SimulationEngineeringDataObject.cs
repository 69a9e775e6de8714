/*
 * Data-transfer provider for simulation engineering data that offers itself as the transferred
 * object and tracks an up-to-date flag. Both constructors start UptoDate false and point
 * TransferDataObject at this object's own reference.
 */
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntity("SimulationEngineeringData", Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Private)]
    public class SimulationEngineeringDataObject : DataTransferProvider
    {
        [Spec(Exposure = ExposureLevel.All, Usage = SpecUsage.Invisible, Access = SpecAccess.AllowModify)]
        public DataReferenceSet TransferFiles;

        [Spec(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.All, Access = SpecAccess.AllowModify)]
        public bool UptoDate;

        public SimulationEngineeringDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
            UptoDate = false;
            TransferDataObject = GetDataReference();
        }
        public SimulationEngineeringDataObject(string name) : base(name)
        {
            UptoDate = false;
            TransferDataObject = GetDataReference();
        }

        /// <summary>
        /// Answers true only while UptoDate is false, so marking the data up to date turns this
        /// answer to false.
        /// </summary>
        protected override bool CanSignalModifiedAfterFirstConnection()
        {
            return !UptoDate;
        }
    }
}
