namespace Melmedex.FEModeler.Core.DataModel
{
    using System;
    using System.Collections.Generic;
    using  System.IO;    

    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Persistence;
    using Melmedex.FEModeler.Core.Commands;
    using Melmedex.Units;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// Represents a top-level object for MECHANICAL data.
    /// This type of data object contains Mechanical part workbench data.
    /// </summary>
    [DataEntity("FEMMesh", Exposure = ExposureLevel.Hidden)]
    public class MeshObject: DataObject, IFEMDataObject, Melmedex.Addins.Infrastructure.Interfaces.ITransferData, IInitializeDataIfNeeded
    {
        /// <summary>
        /// Null until a file reference is set, and again after Clean.
        /// </summary>
        private DataReference acmoFile;
#region Properties

        /// <summary>
        /// Gets or sets the DataReference for this DataObject's ACMO File
        /// </summary>
        [Spec(Usage = SpecUsage.ContainerInternal,
              Exposure = ExposureLevel.Hidden,
              Access = SpecAccess.Private)]
        public DataReference ACMOFile
            {
                get { return this.acmoFile; }
                set { this.acmoFile = value; }
            }
#endregion
                
        /// <summary>
        /// Initializes a new instance of the <see cref="MeshObject" /> class.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="owningContainer">The parent container.</param>
        public MeshObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Adds nothing to the persisted data beyond what the base class writes.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {                  
            base.AugmentPersistedData(dataPairs, context);          
        }

        /// <summary>
        /// Reads back only what the base class persisted.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {           
            base.ProcessAugmentedPersistedData(dataPairs, context);        
        }

        #region Data management methods

        /// <summary>
        /// This method is called when the data is being cleaned
        /// </summary>
        /// <param name="context"> The context to be used to execute the commands</param>
        public void Clean(IProtectedContext context)
        {
            // Disassociate and unregister the file associated with the ACMO file reference
            if (this.acmoFile != null)
            {
                // The location is read from the file reference so the file is unregistered only
                // when it exists on disk.
                string location = DataModelHelper.GetProperty<string>(context, acmoFile, "Location");
                // Only remove the file if it actually exists
                if (System.IO.File.Exists(location))
                {
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, this.acmoFile, this.Container.ContainerReference);
                    UnregisterFileCommand.InvokeAndWait(context, this.acmoFile, true, true);
                }
                // The reference is cleared even when no file was found, so a second Clean does
                // nothing.
                this.acmoFile = null;
            }
        }

        /// <summary>
        /// Deletes this DataObject
        /// </summary>
        /// <param name="context">The context</param>
        public void Delete(IFullContext context)
        {        
        }
       
        /// <summary>
        /// Do something after the resume
        /// </summary>
        /// <param name="context">Persistence context</param>
        public void PerformPostResumeStep(PersistenceContext context)
        {
        }

        /// <summary>
        /// Resets this DataObject.
        /// </summary>
        /// <param name="context">The controlling context.</param>
        public void Reset(IProtectedContext context)
        {
        }

        #endregion

        #region Implementing ITransferData interface

        /// <summary>
        /// Requests that the given connection be established.
        /// </summary>
        /// <param name="context">The context to use when executing commands.</param>
        /// <param name="args">The context data, used by a specific implementation.</param>
        /// <returns>
        /// A System.Guid that identifies the connection that has been acquired.
        /// </returns>
        public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
        {
            // Only FEMMeshTransferDataArgs are accepted; any other args type, including null,
            // throws.
            if (!(args is FEMMeshTransferDataArgs))
                throw new ArgumentException("The given DataTransferArgs must be of type FEMSetupDataTransferArgs", "args");

            FEMMeshTransferDataArgs searchInfo = args as FEMMeshTransferDataArgs;
            // None is rejected before any connection lookup happens.
            if (searchInfo.FEMDataType == FEMMeshTransferDataType.Unknown)
                throw new InvalidOperationException("The given transfer type is unknown.");

            // The current FE Modeler Mesh DataObject's DataReference
            DataReference femModelerMeshRef = GetDataReference() as DataReference;
            // Get this FE Modeler Mesh DataObject's DownstreamConnectionsObject
            DownstreamConnectionsObject downstreamConnections = Addin.GetDownstreamConnections(context, Container.ContainerReference);

            string propertyName = null;

            switch (searchInfo.FEMDataType)
            {
                case FEMMeshTransferDataType.ACMOFile:
                    // The name must match the ACMOFile property, because ReleaseDataConnection
                    // reads and clears the property by the name stored with the connection.
                    propertyName = "ACMOFile";
                    break;               
                default:
                    // Types other than ACMOFile add no connection and return Guid.Empty rather
                    // than throwing.
                    return Guid.Empty;
            }

            // Checked before AddConnection, because afterwards a connection of this type always
            // exists. Only the first connection of a given type marks the container as modified;
            // later ones leave it unchanged.
            bool isContainerDirty = !downstreamConnections.ContainsConnectionOfType(propertyName);
            Guid key = downstreamConnections.AddConnection(context, femModelerMeshRef, propertyName);
            if (isContainerDirty)
            {
                // The container write lock is held only while the project is told the container
                // changed.
                using (((IWriteLockContainer)context).ContainerWriteLock(femModelerMeshRef.Container))
                    context.Project.SignalModified(femModelerMeshRef.Container);
            }

            return key;
        }

        /// <summary>
        /// Retrieves the transferable data based on the given connection.
        /// </summary>
        /// <param name="context">The context to use when executing commands.</param>
        /// <param name="connectionKey">The key that identifies the given connection.</param>
        /// <returns>
        /// A DataReference object that identifies the data object.
        /// </returns>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            DataReference femModelerMeshRef = GetDataReference() as DataReference;
            // Get this FE Modeler Mesh DataObject's DownstreamConnectionsObject
            DownstreamConnectionsObject downstreamConnections = Addin.GetDownstreamConnections(context, femModelerMeshRef.Container);
            // The connection key alone selects the data returned; this object's own property is
            // not read here.
            DataReference dataRef = downstreamConnections.RetrieveData(context, connectionKey);

            return dataRef;
        }

        /// <summary>
        /// Requests that the given connection be removed.
        /// </summary>
        /// <param name="context">The context to use when executing commands.</param>
        /// <param name="connectionKey">The key that identifies the given connection.</param>
        public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            DataReference femModelerMeshRef = GetDataReference() as DataReference;
            DownstreamConnectionsObject downstreamConnections = Addin.GetDownstreamConnections(context, femModelerMeshRef.Container);
            string propertyName;
            // The file is released only when a connection was actually removed. The out value
            // names the property that connection referred to.
            if (downstreamConnections.RemoveConnection(context, connectionKey, out propertyName))
            {
                DataReference dataRef = DataModelHelper.GetProperty<DataReference>(context, femModelerMeshRef, propertyName);
                if (dataRef != null)
                {
                    // The file is detached from the container before it is unregistered, the same
                    // order Clean uses.
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, dataRef, femModelerMeshRef.Container);
                    UnregisterFileCommand.InvokeAndWait(context, dataRef, true, true);
                    // Clearing the property lets a later Initialize call create the file again,
                    // since Initialize returns early while the property is set.
                    DataModelHelper.SetProperty<object>(context, femModelerMeshRef, propertyName, null);
                }
            }
        }
        #endregion

        #region ITransferDataIfNeeded Members

        /// <summary>
        /// Creates the requested file on first demand. It is reachable only through the
        /// IInitializeDataIfNeeded interface.
        /// </summary>
        void IInitializeDataIfNeeded.Initialize(IFullContext context, string dataType)
        {
            DataReference meshDataRef = GetDataReference() as DataReference;
            DataReference existingDataRef = DataModelHelper.GetProperty<DataReference>(context, meshDataRef, dataType);
            // An existing reference is kept as is, so repeated calls create the file only once.
            if (existingDataRef != null)
                return;

            DataReference fileDataRef = null;
            switch (dataType)
            {
                case "ACMOFile":
                    // Looks up the ACMOInput file type and creates the file reference under the
                    // property named by dataType.
                    fileDataRef = GetFileTypeQuery.InvokeAndWait(context, "ACMOInput");
                    FileReferenceCreator.Create(context, fileDataRef, meshDataRef, dataType, "ACMOFile.dat");
                    break;

                default:
                    // Any data type other than "ACMOFile" is rejected with an exception.
                    throw new CommandArgumentException("Bad Data. You can only specify the following datatype: 'ACMOFile'. \r\n" +
                        "                                                        Please read the comments of the DataType parameter for more information.");
            }         
        }

        #endregion
    }
}
