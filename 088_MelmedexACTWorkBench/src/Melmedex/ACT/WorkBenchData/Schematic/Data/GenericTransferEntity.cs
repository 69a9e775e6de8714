using Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    /// <summary>
    /// Transfer Entity to allow passing of arbitrary data via Upstream/Downstream Transfers
    /// </summary>
    [DataEntity("GeneralTransfer", Exposure = ExposureLevel.Transfer)]
    [DataEntityMethod("ReleaseDataConnection", typeof(Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer.ReleaseDataConnectionCommand))]
    [DataEntityMethod("RetrieveData", typeof(Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer.RetrieveDataCommand))]
    [DataEntityMethod("AcquireDataConnection", typeof(Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer.AcquireDataConnectionCommand))]
    public class GenericTransferEntity : DataObject
    {
        #region Fields

        /// <summary>
        /// Data stored in a dictionary where the key describes the data (i.e. Version, UniqueId, Data) and the object is the actual data
        /// </summary>
        [Spec]
        public Dictionary<String, Object> TransferData;

        /// <summary>
        /// Identifiers passed alongside TransferData; Spec marks them as part of the transferred
        /// state.
        /// </summary>
        [Spec]
        public List<Guid> Guids;

        #endregion

        #region Construction

        /// <summary>
        /// Construct object with no specified name.
        /// </summary>
        public GenericTransferEntity()
        {
            // Every constructor initializes the collections so consumers never meet null
            // TransferData or Guids, whichever overload the data model uses.
            Initialize();
        }

        /// <summary>
        /// Construct object with a specified name.
        /// </summary>
        public GenericTransferEntity(string name)
            : base(name)
        {
            Initialize();
        }

        /// <summary>
        /// Construct object as a child of the specified parent.
        /// </summary>
        public GenericTransferEntity(string name, DataObjectContainer container)
            : base(name, container)
        {
           Initialize();
        }

        /// <summary>
        /// Perform shared initialization.
        /// </summary>
        private void Initialize()
        {
            // Starts empty, so a transfer made before anything is added carries no keys rather
            // than failing on lookup.
            TransferData = new Dictionary<string, object>();
            // Empty list rather than null; an empty list means no identifiers were supplied.
            Guids = new List<Guid>();
        }
        #endregion
    }
}
