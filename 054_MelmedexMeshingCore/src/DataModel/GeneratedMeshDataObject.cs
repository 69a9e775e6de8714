using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Collections;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Object representing the generated mesh data that can be sent between projects.
    /// </summary>
    [DataEntity("SimulationGeneratedMesh", Exposure = ExposureLevel.Internal),
    DataEntityMethod("RetrieveData", typeof(RetrieveSimulationDataCommand)),
    DataEntityMethod("AcquireDataConnection", typeof(AcquireSimulationGeneratedMeshConnectionCommand)),
    DataEntityMethod("ReleaseDataConnection", typeof(ReleaseSimulationDataConnectionCommand))]
    public class GeneratedMeshDataObject : DataObject, ITransferData, IResettable
    {
        #region Constructors
        /// <summary>
        /// Initialize this object.
        /// </summary>
        public GeneratedMeshDataObject(string name, DataObjectContainer owningContainer) :
            base(name, owningContainer)
        {
            // Every instance starts with an empty map, so persistence can read and write it
            // without a null check; subclasses inherit it through the base constructor.
            transferDataMap = new Dictionary<string, TransferData>();
        }
        #endregion

        #region Resetable
        /// <summary>
        /// Interface Reset method that must be overridden by subclasses
        /// </summary>
        void IResettable.Reset()
        {
        }
        #endregion

        #region PersistenceOverrides
        /// <summary>
        /// Called when this object is about to be persisted.  Augment the data to be persisted.
        /// </summary>
        /// <param name="dataPairs">The pairs of key and value to be persisted.  This can be appended to.</param>
        /// <param name="context">The command context</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs,
            IProtectedContext context)
        {
            // The map is saved as primitives under the key "transferDataMap".
            // ProcessAugmentedPersistedData reads that same key back, so both names must change
            // together.
            dataPairs.Add("transferDataMap",
                DataTransferHelper.ConvertTransferDataMapToPrimitives(context, transferDataMap));

            // The base runs after the key is added, so the subclass entries and the base entries
            // land in the same dictionary.
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Continue loading persisted data.  Note: Call base class first.
        /// </summary>
        /// <param name="dataPairs">The dictionary of key value pairs that were persisted.</param>
        /// <param name="context">Context for command execution.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
            IProtectedContext context)
        {
            // The key is read without a ContainsKey check, so data saved without "transferDataMap"
            // throws a KeyNotFoundException here. The cast also assumes the stored value is a
            // Dictionary of string to object.
            Dictionary<string, object> map = (Dictionary<string, object>)dataPairs["transferDataMap"];
            // The saved entries are loaded into the existing map instance rather than replacing
            // it, so the map built by the constructor is kept.
            DataTransferHelper.ConvertToTransferDataMapFromPrimitives(context, map, transferDataMap);
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #endregion PersistenceOverrides

        #region ITransferData members

        /// <summary>
        /// Acquire a data connection to this data.
        /// </summary>
        /// <param name="context">Context for command execution.</param>
        /// <param name="args">Specific context information about the transfer to be acquired.</param>
        /// <returns>The id of the new data connection.</returns>
        public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
        {
            // The type is checked before the first cast, so a null or wrong-typed args fails here
            // with an ArgumentException and not with a null reference further down.
            if (!(args is MeshingGeneratedMeshTransferDataArgs))
            {
                throw new ArgumentException("The given DataTransferArgs must be of type SimGeneratedMeshTransferDataArgs", "args");
            }

            // Check mesh type
            MeshingGeneratedMeshTransferDataArgs simGeneratedMeshTransferDataArgs = args as MeshingGeneratedMeshTransferDataArgs;
            DataReference meshDataObjectReference = GetDataReference();
            // The mesh file is looked up as the "ImportedMeshFile" property of this object's own
            // reference. When no file has been imported it is null, the type check is skipped, and
            // any DataType may connect.
            DataReference refImportedMeshFile = DataModelHelper.GetProperty<DataReference>(context, meshDataObjectReference, 
                                                "ImportedMeshFile");
            if (refImportedMeshFile != null)
            {
                // An imported file with no FileType gives an empty string here. That never matches
                // any accepted name, so the transfer is rejected.
                string meshFileType = GetMeshFileType(refImportedMeshFile, context);

                // The error message shows both the requested DataType and the file type, so the
                // user can see which pairing was refused.
                if (!IsValidImportedMeshFileTransfer(simGeneratedMeshTransferDataArgs.DataType, meshFileType, context))
                {
                    throw new AddinUserException(Message.Format("This transfer is not valid") + ". "
                        + Message.Format("Expected Mesh Type") + " : '" + simGeneratedMeshTransferDataArgs.DataType + "'. "
                        + Message.Format("Imported Mesh File Type") + " : '" + meshFileType + "'.");
                }
            }

            // The connection is created only after the type check has passed. A rejected transfer
            // throws before this point and leaves no connection behind.
            AcquireDataConnectionHelper helper = new AcquireDataConnectionHelper(meshDataObjectReference, simGeneratedMeshTransferDataArgs.DataType);
            Guid resultGuid = helper.Execute(context);
            return resultGuid;
        }

        /// <summary>
        /// Retrieve the data connected to this guid.
        /// </summary>
        /// <param name="context">Context for command execution.</param>
        /// <param name="connectionKey">Guid representing a connection</param>
        /// <returns>Returns the reference that the data connection was sent to.</returns>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            DataReference meshDataObjectReference = GetDataReference();
            RetrieveDataHelper helper = new RetrieveDataHelper(meshDataObjectReference, connectionKey);
            DataReference resultObjectReference = helper.Execute(context);
            return resultObjectReference;
        }

        /// <summary>
        /// Stop the data connection from working.
        /// </summary>
        /// <param name="context">Context for command execution.</param>
        /// <param name="connectionKey">Guid representing a connection</param>
        public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            DataReference meshDataObjectReference = GetDataReference();
            ReleaseDataConnectionHelper helper = new ReleaseDataConnectionHelper(meshDataObjectReference, connectionKey);
            helper.Execute(context);
        }

        /// <summary>
        /// Returns an empty string, never null, when the file reference or its FileType is missing,
        /// so callers can compare the result directly.
        /// </summary>
        private string GetMeshFileType(DataReference refImportedMeshFile, IFullContext context)
        {
            string meshFileType = "";
            if (refImportedMeshFile != null)
            {
                DataReference refMeshFileType = DataModelHelper.GetProperty<DataReference>(context, refImportedMeshFile, "FileType");
                if (refMeshFileType != null)
                {
                    meshFileType = DataModelHelper.GetProperty<string>(context, refMeshFileType, "Name");
                }
            }
            return meshFileType;
        }

        /// <summary>
        /// Matches exact, case-sensitive names. "CMDBMesh" accepts CFX, ICEM CFD or FLUENT imports.
        /// "FluentMesh" accepts only FLUENT. "POLYFLOWMesh" accepts FLUENT or any of three POLYFLOW
        /// spellings. Any other dataType always returns false, so a new mesh type needs a branch
        /// here.
        /// </summary>
        private bool IsValidImportedMeshFileTransfer(string dataType, string meshFileType, IFullContext context)
        {
            if (dataType == "CMDBMesh")
            {
                if (meshFileType == "Imported CFX Mesh File Type"
                    || meshFileType == "Imported ICEM CFD Mesh File Type"
                    || meshFileType == "Imported FLUENT Mesh File Type")
                {
                    return true;
                }
            }
            else if (dataType == "FluentMesh")
            {
                if (meshFileType == "Imported FLUENT Mesh File Type")
                {
                    return true;
                }
            }
            else if (dataType == "POLYFLOWMesh")
            {
                if (meshFileType == "Imported FLUENT Mesh File Type"
                    || meshFileType == "Imported POLYFLOW Mesh File Type"
                    || meshFileType == "POLYFLOW Mesh File"
                    || meshFileType == "PolyflowMsh")
                {
                    return true;
                }
            }
            return false;
        }

        #endregion ITransferData members

        /// <summary>
        /// This field is persisted through AugmentPersistedData and is public, so it can be changed
        /// without going through the transfer methods.
        /// </summary>
        public Dictionary<string, TransferData> transferDataMap;      
    }
}
