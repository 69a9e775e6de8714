using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// The DataEntity that ties between the SimulationModel and the CAE.
    /// </summary>
    [DataEntity("SimulationModelGeneratedMesh", Exposure = ExposureLevel.Hidden, 
        Usage = SpecUsage.Internal)]
    public class SimulationModelGeneratedMeshDataObject : DataTransferProvider
    {

        /// <summary>
        /// Version Number for the SimulationModelGeneratedMesh data entity.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Standard, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public int VersionNumber = 2;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="name">DataObject name</param>
        /// <param name="container">Parent container</param>
        public SimulationModelGeneratedMeshDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
            // VersionNumber is a field initializer, so it is already 2 when this line runs.
            System.Console.WriteLine("Current version of the SimulationModelGeneratedMeshDataObject is {0}", this.VersionNumber);
            // The provider hands itself downstream as the transfer object.
            this.TransferDataObject = this.GetDataReference();
            this.AllowMeshing = true;
            // Starts out of date so modified signals are held back until a first update cycle sets
            // UptoDate.
            this.UptoDate = false;
        }

        /// <summary>
        /// Constructor with only name parameter
        /// </summary>
        /// <param name="name"></param>
        public SimulationModelGeneratedMeshDataObject(string name) : base(name)
        {
            // Same setup as the container constructor, so both ways of creating the object start
            // in the same state.
            System.Console.WriteLine("Current version of the SimulationModelGeneratedMeshDataObject is {0}", this.VersionNumber);
            this.TransferDataObject = this.GetDataReference();
            this.AllowMeshing = true;
            this.UptoDate = false;
        }

        #region Data

        /// <summary>
        /// Upstream data to be transferred down.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Standard, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public DataReference TransferFile;

        /// <summary>
        /// Upstream data to be transferred down.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Standard, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public IEnumerable<DataReference> TransferFiles;

        /// <summary>
        /// Mesh unit system
        /// </summary>
        [Spec(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public string UnitSystem;

        /// <summary>
        /// Flag used to control mesh control feature
        /// </summary>
        [Spec(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public bool AllowMeshing;

        /// <summary>
        /// Whether the generated mesh is up to date.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public bool UptoDate;

        #endregion

        /// <summary>
        /// The signal modified flag is only sent to clients registered for regenerate.
        /// Only send the signal modified after we complete one update cycle.
        /// </summary>
        /// <returns>whether we can signal modified now</returns>
        protected override bool CanSignalModifiedAfterFirstConnection()
        {
            // Signals are allowed only once the mesh is up to date; while UptoDate is false,
            // modified signals are held back.
            return UptoDate;
        }
        #region Hide from Script protocol
        /// <summary>
        /// Releases the data connection.
        /// </summary>
        /// <param name="connectionKey">The connection key.</param>
        protected override void ReleaseDataConnection(Guid connectionKey)
        {
            // Overridden only to keep the protection level in the script-hidden region; behaviour
            // is the base one.
            base.ReleaseDataConnection(connectionKey);
        }

        /// <summary>
        /// Acquire data connection.
        /// </summary>
        /// <param name="transferDataType">the data type that we are connecting to.</param>
        /// <returns>Guid for connection key</returns>
        protected override Guid AcquireDataConnection(string transferDataType)
        {
            // Returns the base connection key unchanged.
            return base.AcquireDataConnection(transferDataType);
        }

        #endregion
    }

    /// <summary>
    /// The DataEntity that ties between the SimulationModel and the CAE.
    /// </summary>
    [DataEntity("SimulationModelGeneratedPMDB", Exposure = ExposureLevel.Hidden,
        Usage = SpecUsage.Internal)]
    public class SimulationModelGeneratedPMDBDataObject : DataTransferProvider
    {
        /// <summary>
        /// Version Number for the SimulationModelGeneratedPMDB data entity.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Standard, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public int VersionNumber = 1;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="name">DataObject name</param>
        /// <param name="container">Parent container</param>
        public SimulationModelGeneratedPMDBDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
            // The message names the mesh class although this is the PMDB object; its VersionNumber
            // is 1.
            System.Console.WriteLine("Current version of the SimulationModelGeneratedMeshDataObject is {0}", this.VersionNumber);
            // The PMDB provider also transfers itself as the data object.
            this.TransferDataObject = this.GetDataReference();
        }

        /// <summary>
        /// Constructor with only name parameter
        /// </summary>
        /// <param name="name"></param>
        public SimulationModelGeneratedPMDBDataObject(string name) : base(name)
        {
            System.Console.WriteLine("Current version of the SimulationModelGeneratedMeshDataObject is {0}", this.VersionNumber);
            // Same initialisation as the container constructor.
            this.TransferDataObject = this.GetDataReference();
        }

        #region Data

        /// <summary>
        /// Upstream data to be transferred down.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Standard, Usage = SpecUsage.Internal, Access = SpecAccess.Internal)]
        public DataReference TransferFile;

        #endregion
    }
}
