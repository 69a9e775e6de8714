/*
 * Exposes a generated mesh to downstream systems through a three-step transfer.
 * AcquireDataConnection validates the request and returns a connection key. RetrieveData uses that
 * key to produce the transferred data reference, and ReleaseDataConnection ends the connection
 * with the same key. Each step looks up this object's own data reference and passes it to a helper
 * whose Execute does the work. The transferDataMap dictionary is converted to primitives when
 * persisted and rebuilt on load.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Preference;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Generated mesh data object.
    /// </summary>
    [DataEntity("SimulationGeneratedMesh", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.AnswerBuilder)]
    [DataEntityMethod("RetrieveData", typeof(RetrieveSimulationDataCommand))]
    [DataEntityMethod("AcquireDataConnection", typeof(AcquireSimulationGeneratedMeshConnectionCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(ReleaseSimulationDataConnectionCommand))]
    public class GeneratedMeshDataObject : DataObject, Addins.Infrastructure.Interfaces.ITransferData, Addins.Infrastructure.Interfaces.IResettable
    {
        /// <summary>
        /// A dictionary of transfer data acquired by this system.
        /// </summary>
        public Dictionary<string, TransferData> transferDataMap;

        /// <summary>
        /// Constructor for GeneratedMeshDataObject.
        /// </summary>
        /// <param name="name">Name of the data object.</param>
        /// <param name="owningContainer">Container that owns this object.</param>
        public GeneratedMeshDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            // The map starts empty, and ProcessAugmentedPersistedData fills this same instance on
            // load rather than replacing it.
            transferDataMap = new Dictionary<string, TransferData>();
        }

        void Addins.Infrastructure.Interfaces.IResettable.Reset()
        {
        }

        /// <summary>
        /// Serializes contents of this object.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void AugmentPersistedData(IDictionary<string, Object> dataPairs, IProtectedContext context)
        {
            // The map is stored under the key transferDataMap, which ProcessAugmentedPersistedData
            // reads back. Dictionary Add throws if dataPairs already holds that key, so no derived
            // class may add an entry with the same name.
            dataPairs.Add("transferDataMap", DataTransferHelper.ConvertTransferDataMapToPrimitives(context, transferDataMap));

            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Deserializes contents of this object.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, Object> dataPairs, IProtectedContext context)
        {
            // The stored value must be a Dictionary<string, Object>; any other type makes this
            // cast throw InvalidCastException.
            Dictionary<string, Object> transferDataAsPrimitives = (Dictionary<string, Object>)dataPairs["transferDataMap"];
            DataTransferHelper.ConvertToTransferDataMapFromPrimitives(context, transferDataAsPrimitives, transferDataMap);

            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Implementation of Data Transfer - Acquiring
        /// </summary>
        /// <param name="context">Data transfer context.</param>
        /// <param name="args">Arguments for the data transfer.</param>
        /// <returns></returns>
        public Guid AcquireDataConnection(IFullContext context, Addins.Infrastructure.Interfaces.ITransferDataArgs args)
        {
            // Only SimGeneratedMeshTransferDataArgs carries the DataType that the validation and
            // helper below need. Any other args type is rejected with ArgumentException, and so is
            // null, because the is test is false for null.
            if (!(args is SimGeneratedMeshTransferDataArgs)) throw new ArgumentException("The given DataTransferArgs must be of type SimGeneratedMeshTransferDataArgs", nameof(args));

            SimGeneratedMeshTransferDataArgs transferArgs = args as SimGeneratedMeshTransferDataArgs;
            var thisDataObject = GetDataReference();

            // DM-APDL geometry transfer
            var refImportedMeshFile = DataModelHelper.GetProperty<DataReference>(context, thisDataObject, "ImportedMeshFile");
            // Validation applies only when this object has an ImportedMeshFile reference; without
            // one, the request goes straight to the helper.
            if (refImportedMeshFile != null)
            {
                string meshFileType = GetMeshFileType(refImportedMeshFile, context);
                // Example: DataType FluentMesh with mesh file type Imported CFX Mesh File Type
                // fails the check. A localized AddinUserException naming both types is then
                // thrown, and no connection is made.
                if (!IsValidImportedMeshFileTransfer(transferArgs.DataType, meshFileType, context))
                {
                    throw new Addins.Infrastructure.Exceptions.AddinUserException(Melmedex.Core.Locale.Message.Format("This transfer is not valid") + ". " + Melmedex.Core.Locale.Message.Format("Expected Mesh Type") + " : '" + transferArgs.DataType + "'. " + Melmedex.Core.Locale.Message.Format("Imported Mesh File Type") + " : '" + meshFileType + "'.");
                }
            }

            //
            // Execute helper
            //
            AcquireDataConnectionHelper helper = new AcquireDataConnectionHelper(thisDataObject, transferArgs.DataType);
            // The returned key identifies the connection and must be passed to RetrieveData and
            // later to ReleaseDataConnection.
            Guid connectionKey = helper.Execute(context);
            return connectionKey;
        }

        /// <summary>
        /// Implementation of Data Transfer - Retrieval
        /// </summary>
        /// <param name="context">Data transfer context.</param>
        /// <param name="connectionKey"></param>
        /// <returns></returns>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            var sourceReference = GetDataReference();

            //
            // Execute helper
            //
            RetrieveDataHelper helper = new RetrieveDataHelper(sourceReference, connectionKey);
            // The helper resolves the key obtained from AcquireDataConnection to the data
            // reference returned to the caller.
            DataReference returnDataReference = helper.Execute(context);

            return returnDataReference;
        }

        /// <summary>
        /// Implementation of Data Transfer - Release
        /// </summary>
        /// <param name="context">Data transfer context.</param>
        /// <param name="connectionKey"></param>
        public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            var sourceReference = GetDataReference();

            //
            // Execute helper
            //
            ReleaseDataConnectionHelper helper = new ReleaseDataConnectionHelper(sourceReference, connectionKey);
            // Release uses the same source reference and key pair as retrieval, ending the
            // connection opened by AcquireDataConnection.
            helper.Execute(context);
        }

        /// <summary>
        /// Follows ImportedMeshFile to its FileType reference and returns that type's Name. A
        /// missing FileType yields an empty string, which matches no case in
        /// IsValidImportedMeshFileTransfer, so the transfer is rejected.
        /// </summary>
        private string GetMeshFileType(DataReference refImportedMeshFile, IFullContext context)
        {
            string meshFileType = "";
            if (refImportedMeshFile != null)
            {
                var refMeshFileType = DataModelHelper.GetProperty<DataReference>(context, refImportedMeshFile, "FileType");
                if (refMeshFileType != null)
                {
                    meshFileType = DataModelHelper.GetProperty<string>(context, refMeshFileType, "Name");
                }
            }
            return meshFileType;
        }

        /// <summary>
        /// Maps each requested data type to the mesh file type names it accepts. CMDBMesh takes
        /// CFX, ICEM CFD and FLUENT imports, FluentMesh takes ICEM CFD and FLUENT only, and
        /// POLYFLOWMesh takes three POLYFLOW names. Any other data type, or a name outside its
        /// list, returns false.
        /// </summary>
        private bool IsValidImportedMeshFileTransfer(string dataType, string meshFileType, IFullContext context)
        {
            if (dataType == "CMDBMesh")
            {
                if (meshFileType == "Imported CFX Mesh File Type" || meshFileType == "Imported ICEM CFD Mesh File Type" || meshFileType == "Imported FLUENT Mesh File Type")
                    return true;
            }
            else if (dataType == "FluentMesh")
            {
                if (meshFileType == "Imported ICEM CFD Mesh File Type" || meshFileType == "Imported FLUENT Mesh File Type")
                    return true;
            }
            else if (dataType == "POLYFLOWMesh")
            {
                if (meshFileType == "POLYFLOW Mesh File" || meshFileType == "Imported POLYFLOW Mesh File" || meshFileType == "PolyflowMsh")
                    return true;
            }

            return false;
        }
    }
}
