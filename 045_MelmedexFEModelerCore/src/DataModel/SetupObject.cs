#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.IO;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.FEModeler.Core.Commands;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;

#endregion

namespace Melmedex.FEModeler.Core.DataModel
{
    /// <summary>
    /// Setup data entity of the modelling workflow. Each of its four file references stays null
    /// until Initialize creates it by property name, and Clean or ReleaseDataConnection set it back
    /// to null.
    /// </summary>
    [DataEntity("FEMSetup", Exposure = ExposureLevel.None)]
    public class SetupObject : DataObject, IFEMDataObject, ITransferData, IInitializeDataIfNeeded
    {
        #region Private Fields

        private DataReference feModelerFile;
        private DataReference melmedexInputFile;
        private DataReference parasolidFile;
        private DataReference finiteElementModelMaterials;
        #endregion

        #region DataModel Specs

        /// <summary>
        /// These four spec properties are read and written by name through DataModelHelper and the
        /// downstream connections. Renaming one breaks the string cases in AcquireDataConnection
        /// and Initialize.
        /// </summary>
        [Spec(Exposure = ExposureLevel.None, Access = SpecAccess.None, Usage = SpecUsage.Read)]
        public DataReference FEModelerFile
        {
            get { return feModelerFile; }
            set { feModelerFile = value; }
        }

        [Spec(Exposure = ExposureLevel.None, Access = SpecAccess.None, Usage = SpecUsage.Read)]
        public DataReference MELMEDEXInputFile
        {
            get { return melmedexInputFile; }
            set { melmedexInputFile = value; }
        }

        [Spec(Exposure = ExposureLevel.None, Access = SpecAccess.None, Usage = SpecUsage.Read)]
        public DataReference ParasolidFile
        {
            get { return parasolidFile; }
            set { parasolidFile = value; }
        }

        [Spec(Exposure = ExposureLevel.None, Access = SpecAccess.None, Usage = SpecUsage.Read)]
        public DataReference FiniteElementModelMaterials
        {
            get { return finiteElementModelMaterials; }
            set { finiteElementModelMaterials = value; }
        }

        #endregion

        /// <summary>
        /// Constructor is used for creation of new data objects.
        /// </summary>
        /// <param name="name">Name of the data object</param>
        /// <param name="owningContainer">Container data object this object exists within</param>
        public SetupObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        { }

        #region Augment / Process

        /// <summary>
        /// Executed during persistence. Provides the ability augment the data that will be persisted with the data object storage.
        /// Values placed into the passed dictionary will subsequently be restored in data objects that are recreated from the
        /// persisted data.
        /// </summary>
        /// <param name="dataPairs">Collection data tha shall be persisted</param>
        /// <param name="context">Command context that can provide access to other DataModel entities and pertinent services to facilitate augmentation</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // No extra values are persisted. Only the base data is stored.
            base.AugmentPersistedData(dataPairs, context);

        }

        /// <summary>
        /// Executed when a data object is recreated as part of the persistent data store reading process.
        /// Provides ability to process the values that were added to the persistence data store when AugmentPersistedData was executed.
        /// </summary>
        /// <param name="dataPairs">Persistent data that was augmented during AugmentPersistedData</param>
        /// <param name="context">Command context that can provide access to other DataModel entities and pertinent
        /// services to facilitate augmentation processing</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
        #endregion

        #region IFEMDataObject Members

        /// <summary>
        /// Clean up the files that are stored in the container folder by FEMSetup.
        /// </summary>
        public void Clean(IProtectedContext context)
        {
            if (feModelerFile != null)
            {
                string fileName = DataModelHelper.GetProperty<string>(context, feModelerFile, "Location");

                // The file is detached and unregistered only when it exists on disk. The field
                // below is cleared in either case.
                if (File.Exists(fileName))
                {
                    // The file is detached from this container before it is unregistered.
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, feModelerFile, this.Container.ContainerReference);
                    UnregisterFileCommand.InvokeAndWait(context, feModelerFile, true, true);

                    // The companion .rsx file sits beside the model file with the same base name.
                    // For example, C:\w\FEModelerFile.fedb gives C:\w\FEModelerFile.rsx. It is
                    // deleted directly rather than unregistered, and only when the model file
                    // itself exists.
                    string dependFileName = Path.ChangeExtension(fileName, ".rsx");
                    if (File.Exists(dependFileName))
                    {
                        File.Delete(dependFileName);
                    }
                }
                // Cleared even when the file was missing, so a later Initialize builds a new
                // reference.
                feModelerFile = null;
            }

            if (melmedexInputFile != null)
            {
                string fileName = DataModelHelper.GetProperty<string>(context, melmedexInputFile, "Location");

                if (File.Exists(fileName))
                {
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, melmedexInputFile, this.Container.ContainerReference);
                    UnregisterFileCommand.InvokeAndWait(context, melmedexInputFile, true, true);
                }
                melmedexInputFile = null;
            }

            if (parasolidFile != null)
            {
                string fileName = DataModelHelper.GetProperty<string>(context, parasolidFile, "Location");

                if (File.Exists(fileName))
                {
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, parasolidFile, this.Container.ContainerReference);
                    UnregisterFileCommand.InvokeAndWait(context, parasolidFile, true, true);
                }
                parasolidFile = null;
            }

            if (finiteElementModelMaterials != null)
            {
                string fileName = DataModelHelper.GetProperty<string>(context, finiteElementModelMaterials, "Location");

                if (File.Exists(fileName))
                {
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, finiteElementModelMaterials, this.Container.ContainerReference);
                    UnregisterFileCommand.InvokeAndWait(context, finiteElementModelMaterials, true, true);
                }
                finiteElementModelMaterials = null;
            }
        }

        #endregion

        #region IFEMDataObject Members

        /// <summary>
        /// placeholder
        /// </summary>
        public void Delete(IFullContext context)
        {
        }

        /// <summary>
        /// placeholder
        /// </summary>
        public void PerformPostResumeStep(PersistenceContext context)
        {
        }

        /// <summary>
        /// placeholder
        /// </summary>
        public void Reset(IProtectedContext context)
        {
        }

        #endregion

        #region Implementation of ITransferData Interface

        /// <summary>
        /// Attempt acquire a file reference for the given transferred data type.
        /// </summary>
        public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
        {
            //Validate transferargs
            if (!(args is FEMSetupTransferDataArgs))
                throw new ArgumentException("The given DataTransferArgs must be of type " +
                    "FEMSetupDataTransferArgs", "args");
            //Proceed with the operation
            var transferArgs = (args as FEMSetupTransferDataArgs);
            //validate type
            if (transferArgs.FEMDataType == FEMSetupTransferDataType.Unknown)
            {
                // Rejected before any connection lookup, so an unknown type never touches the
                // connections object.
                throw new InvalidOperationException("The given transfer type is unknown.");
            }

            DataReference thisSetup = GetDataReference();
            DownstreamConnectionsObject conn = Addin.GetDownstreamConnections(context, thisSetup.Container);

            //Find the equivalent FEMSetup file member for the transfer type.
            string propName;
            // Each transfer type maps to the name of the property that holds its file. For
            // example, FacetedGeometry maps to "FEModelerFile", whose file Initialize names
            // FEModelerFile.fedb. ReleaseDataConnection later reads that same property back by
            // this name.
            switch (transferArgs.FEMDataType)
            {
                case FEMSetupTransferDataType.FacetedGeometry:
                    {
                        propName = "FEModelerFile";
                        break;
                    }
                case FEMSetupTransferDataType.ParasolidGeometry:
                    {
                        propName = "ParasolidFile";
                        break;
                    }
                case FEMSetupTransferDataType.InputFile:
                    {
                        propName = "MELMEDEXInputFile";
                        break;
                    }
                case FEMSetupTransferDataType.FiniteElementModelMaterials:
                    {
                        propName = "FiniteElementModelMaterials";
                        break;
                    }
                default:
                    {
                        // Unknown has already been rejected above, so this only covers values with
                        // no mapping. Those return Guid.Empty and no connection is added.
                        return Guid.Empty;
                    }
            }
            // This must be read before AddConnection, because afterwards a connection of this type
            // always exists. The project is then signalled as modified only when the first
            // connection for a given file property is added.
            bool alreadyTransferring = conn.ContainsConnectionOfType(propName);
            //Add the connection.
            var key = conn.AddConnection(context, thisSetup, propName);

            if (alreadyTransferring == false)
            {
                // SignalModified is called while holding the container's write lock.
                using (context.ContainerWriteLock(thisSetup.Container))
                {
                    context.Project.SignalModified(thisSetup.Container);
                }
            }

            return key;
        }

        /// <summary>
        /// Retieve a file reference for the given connection.
        /// </summary>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            DataReference thisSetup = GetDataReference();
            DownstreamConnectionsObject conn = Addin.GetDownstreamConnections(context, thisSetup.Container);

            // Resolving a key to a file reference is left entirely to the connections object.
            DataReference fileRef = conn.RetrieveData(context, connectionKey);

            return fileRef;
        }

        /// <summary>
        /// Release a transferred file from the given connection.
        /// </summary>
        public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            DataReference thisSetup = GetDataReference();
            DownstreamConnectionsObject conn = Addin.GetDownstreamConnections(context, thisSetup.Container);

            string propName;
            //get the connection reference.
            if (conn.RemoveConnection(context, connectionKey, out propName))
            {
                //get the property from the file container (this)
                DataReference connRef = DataModelHelper.GetProperty<DataReference>(context, thisSetup, propName);
                if (connRef != null)
                {
                    //disassociate any transferred files with our container.
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, connRef, thisSetup.Container);
                    UnregisterFileCommand.InvokeAndWait(context, connRef, true, true);
                    // Clearing the property lets Initialize create a fresh file reference the next
                    // time this data type is needed.
                    DataModelHelper.SetProperty<object>(context, thisSetup, propName, null);
                }
            }
        }

        #endregion

        #region IInitializeDataIfNeeded Members

        void IInitializeDataIfNeeded.Initialize(IFullContext context, string dataType)
        {
            DataReference thisSetup = GetDataReference();
            DataReference fileRef =
                DataModelHelper.GetProperty<DataReference>(context, thisSetup, dataType);
            //Check if this file has already been initialized.
            if (fileRef != null)
                return;

            // Reached only when the property is still null, so calling Initialize again for the
            // same data type does nothing.
            DataReference fileTypeRef = null;
            // dataType here is a property name such as "ParasolidFile", not a transfer type value.
            // Each case registers a reference of the matching file type under a fixed file name
            // inside this setup.
            switch (dataType)
            {
                case "MELMEDEXInputFile":
                    {
                        fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "MechAPDLCDB");
                        FileReferenceCreator.Create(context, fileTypeRef, thisSetup, dataType,
                            "MELMEDEXInputFile.inp");
                        break;
                    }
                case "FEModelerFile":
                    {
                        fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "FEModelerFileType");
                        FileReferenceCreator.Create(context, fileTypeRef, thisSetup, dataType,
                            "FEModelerFile.fedb");
                        break;
                    }
                case "ParasolidFile":
                    {
                        fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "GeometryFileType");
                        FileReferenceCreator.Create(context, fileTypeRef, thisSetup, dataType,
                            "ParasolidFile.x_t");
                        break;
                    }
                case "FiniteElementModelMaterials":
                    {
                        fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "EngineeringData");
                        FileReferenceCreator.Create(context, fileTypeRef, thisSetup, dataType,
                            "FiniteElementModelMaterials.xml");
                        break;
                    }
                default:
                    {
                        throw new CommandArgumentException("Bad DataType. You can only specify the " +
                        "following datatypes: 'FacetedGeometry',\r\n\t\t\t\t\t    'ParasolidGeometry' " +
                        "and 'InputFile'. Please read the comments of the DataType parameter for more information.");
                    }
            }
        }
        #endregion
    }
}
