namespace Melmedex.FEModeler.Core.Commands
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.IO;

    using Melviren.FEModeler.RemoteItf;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.FEModeler.Core.Commands.HelperClasses;
    using Melmedex.FEModeler.Core.DataModel;
    using Melmedex.UI;
    using Melmedex.UI.Standard;
    using Melmedex.Utilities;
    using Melmedex.Core.Locale;
    using Melmedex.Addins.Infrastructure.Remoting;

    #endregion

    /// <summary>
    /// Handles the events that need to be listened once from a user's perspective.
    /// </summary>
    public class FEModelerEventHandler : MarshalByRefObject, IDisposable
    {
        #region Fields

        /// <summary>
        /// The editor connection raising the events.
        /// </summary>
        private EditorConnection parent;

        /// <summary>
        /// Whether this instance has already been disposed.
        /// </summary>
        private bool isDisposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FEModelerEventHandlers class.
        /// </summary>
        /// <param name="parent"> The parent FEMobject </param>
        public FEModelerEventHandler(EditorConnection parent)
        {
            // Set local attributes
            this.parent = parent;
            this.isDisposed = false;

            // Connect the events
            this.ConnectEvents();
        }

        /// <summary>
        /// Finalize this instance.
        /// </summary>
        ~FEModelerEventHandler()
        {
            // Passes false so the parent connection is never touched from the finalizer thread.
            this.Dispose(false);
        }
        #endregion

        #region Public Methods and Event handling an listening

        /// <summary>
        /// Releases all resource used by the <see cref="Melmedex.FEModeler.Core.Commands.FEModelerEventHandler"/> object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all resource used by the <see cref="Melmedex.FEModeler.Core.Commands.FEModelerEventHandler"/> object.
        /// </summary>
        /// <param name="disposing">If true, the method has been called directly or indirectly by a user's code - 
        /// managed and unmanaged resources can be disposed. If false, the method has been called by the runtime from 
        /// inside the finalizer and should not reference other objects. Only unmanaged resources can be disposed.</param>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.isDisposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    try
                    {
                        // Removes all handlers, including the temporary-save one. If the editor
                        // process has already ended, the disconnection throws
                        // ApplicationException, which is only logged so that disposal still
                        // completes.
                        this.DisconnectEvents(false);
                    }
                    catch (System.ApplicationException ex)
                    {
                        // Certainly because the sub process is over
                        System.Console.WriteLine("FEModeler: An applicationexception has been caught in FEModelerEventHandler::Dispose certainly because the process is already down.\n" + ex);
                    }
                }
            }

            // Set outside the check so that any later call, explicit or from the finalizer, does
            // nothing. On the finalizer path the events are not disconnected, since the parent may
            // already have been finalized.
            this.isDisposed = true;
        }

        /// <summary>
        /// Disconnect events before saving the ModelEditDatabase
        /// </summary>
        public void DisconnectEventsBeforeSaving()
        {
            // Keeps OnTemporaryFEDBSave connected so the editor can still hand over its temporary
            // files during the save that follows. A later Dispose removes that last handler too.
            this.DisconnectEvents(true);
        }

        /// <summary>
        /// Override the lifetime service
        /// </summary>
        /// <returns>The method must return null to inherit an infinite lifetime.</returns>
        public override object InitializeLifetimeService()
        {
            // This object has to live over network so make its lifespan infinite
            // Since this call is outside the AppDomain it will pass through  
            // the ChannelServices.CrossContextChannel and into the TransparentProxy
            return null;
        }

        /// <summary>
        /// An event handler to assemblies modified events
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnAssembliesModified(object obj, OnAssembliesModifiedEventArgs e)
        {
            // Events arriving while the add-in unloads are dropped with only a console line. The
            // check is made when the event arrives, not when the queued work later runs.
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnAssembliesModified event dismissed due to Addin Unloading process");
                return;
            }

            // The work is queued through the framework instead of running on the thread that
            // raised the event. The local function captures this and e, so the event data is read
            // when the queued work runs.
            RemotingEventHelper.FrameworkAsynchronousEvent(OnAssembliesModifiedEvt);
            void OnAssembliesModifiedEvt()
            {
                System.Console.WriteLine("FEM: OnAssembliesModified called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
                // The model is looked up again from the parent's ModelHash on each event rather
                // than held by this object.
                DataReference femModelReference = Addin.GetFEMModel(Addin.Context, this.parent.ModelHash);

                DataModelHelper.SetProperty<List<FEModelerGeometry>>(Addin.Context, femModelReference, "AvailableGeometries", e.ActiveAssemblies);
                using (Addin.Context.ContainerWriteLock(femModelReference.Container))
                {
                    // The project is told of the change under the container's write lock, after
                    // the property has been set.
                    Addin.Context.Project.SignalModified(femModelReference.Container);
                }

                // Force the UI to refresh in reaction to available geometries change
                AutomaticUpdateSetupCommand.InvokeAndWait(Addin.Context, femModelReference.Container);
            }
        }

        /// <summary>
        /// An event handler to model changed events
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnModelChanged(object obj, OnModelChangedEventArgs e)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnModelChanged event dismissed due to Addin Unloading process");
                return;
            }

            RemotingEventHelper.FrameworkAsynchronousEvent(OnModelChangedEvt);
            void OnModelChangedEvt()
            {
                System.Console.WriteLine("FEM: OnModelChanged called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
                DataReference femModelReference = Addin.GetFEMModel(Addin.Context, this.parent.ModelHash);
                DataReference femInternalModelReference = Addin.GetFEMInternalModel(Addin.Context, femModelReference.Container);

                // EditRequired and NeedsUpdate are always overwritten from the event, unlike
                // IncompatibleWithDPs below.
                DataModelHelper.SetProperty<bool>(Addin.Context, femInternalModelReference, "EditRequired", e.EditRequired);
                DataModelHelper.SetProperty<bool>(Addin.Context, femInternalModelReference, "NeedsUpdate", e.NeedsUpdate);

                string femFilePath = DataModelHelper.GetProperty<string>(Addin.Context, femModelReference, "FEMFilePath");
                // Worked cases: a true flag always sets IncompatibleWithDPs to true. A false flag
                // with an empty FEMFilePath clears it. A false flag with a non-empty or null path
                // leaves the stored value as it is, so once set, the value is cleared only while
                // the model has no FEM file path.
                if (femFilePath == string.Empty && !e.ModificationIncompatibleWithDPs)
                {
                    DataModelHelper.SetProperty<bool>(Addin.Context, femInternalModelReference, "IncompatibleWithDPs", false);
                }
                else if (e.ModificationIncompatibleWithDPs)
                {
                    DataModelHelper.SetProperty<bool>(Addin.Context, femInternalModelReference, "IncompatibleWithDPs", true);
                }

                using (Addin.Context.ContainerWriteLock(femModelReference.Container))
                {
                    Addin.Context.Project.SignalModified(femModelReference.Container);
                }

                // Force the UI to refresh in reaction to the model change
                AutomaticUpdateSetupCommand.InvokeAndWait(Addin.Context, femModelReference.Container);
            }
        }

        /// <summary>
        /// An event handler to target configuration events
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="args">not used</param>
        public void OnDeleteUpstreamLinkIfAny(object obj, EventArgs args)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnDeleteUpstreamLinkIfAny event dismissed due to Addin Unloading process");
                return;
            }

            System.Console.WriteLine("FEM: OnDeleteUpstreamLinkIfAny called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
            RemotingEventHelper.FrameworkAsynchronousEvent(OnDeleteUpstreamLinkIfAnyEvt);
            void OnDeleteUpstreamLinkIfAnyEvt()
            {
                DataReference femModelReference = Addin.GetFEMModel(Addin.Context, this.parent.ModelHash);
                UpstreamConnectionsObject upstreamConnections = Addin.GetUpstreamConnections(Addin.Context, femModelReference.Container);

                // With no upstream connections, or before the UI manager and its event manager
                // exist, the event has no effect.
                if (upstreamConnections.ConnectionsCount > 0 && UIManager.Instance != null && UIManager.Instance.EventManager != null)
                {
                    UIManager.Instance.Invoke("DeleteConnection", new Operation(() => Addin.TransformUpstreamConnections(Addin.Context, femModelReference.Container)));
                }
            }
        }

        /// <summary>
        /// Take all messages from the FEModel and publish them in the framework interface.
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnMessageToPublish(object obj, EventArgs e)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnMessageToPublish event dismissed due to Addin Unloading process");
                return;
            }

            RemotingEventHelper.FrameworkAsynchronousEvent(OnMessageToPublishEvt);
            void OnMessageToPublishEvt()
            {
                System.Console.WriteLine("FEM: OnMessageToPublish called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
                DataReference femModelReference = Addin.GetFEMModel(Addin.Context, this.parent.ModelHash);
                EditorConnection editorConnection = Addin.GetFEMEditorConnection(Addin.Context, femModelReference.Container);
                // Thrown inside the queued work, not back to the editor that raised the event.
                if (editorConnection == null)
                {
                    throw new InvalidOperationException(Message.Format("The Editor Connection cannot be retrieved to publish a message."));
                }

                // The editor's queue is drained here, so each message is published once. An
                // unknown type ends the loop with an exception, and the rest of this batch,
                // already taken out, is not published.
                List<FEModelerMessage> messages = editorConnection.TakeOutAllMessages();
                foreach (FEModelerMessage message in messages)
                {
                    switch (message.Type)
                    {
                        case MessageType.Info:
                            ErrorHelper.PublishInfoMessage(message.Message);
                            break;
                        case MessageType.Warning:
                            ErrorHelper.PublishWarningMessage(message.Message);
                            break;
                        case MessageType.Error:
                            ErrorHelper.PublishErrorMessage(message.Message);
                            break;
                        case MessageType.Exception:
                            // The publisher takes an exception object, so one is built from the
                            // message text alone; it carries no stack trace from the editor.
                            ErrorHelper.PublishExceptionMessage(message.Message, new Exception(message.Message));
                            break;
                        default:
                            throw new Exception("We have an unknown Message Type here");
                    }
                }
            }
        }

        /// <summary>
        /// An event handler to parameter creation events
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnParameterCreated(object obj, OnParameterCreatedEventArgs e)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnParameterCreated event dismissed due to Addin Unloading process");
                return;
            }

            RemotingEventHelper.FrameworkAsynchronousEvent(OnParameterCreatedEvt);
            void OnParameterCreatedEvt()
            {
                System.Console.WriteLine("FEM: OnParameterCreated called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
                DataReference femModelReference = Addin.GetFEMModel(Addin.Context, this.parent.ModelHash);
                ParameterHandlerObject parameterHandlerObj = Addin.GetFEMParameterHandlerObj(Addin.Context, femModelReference.Container);

                // Add the parameter and update the parameter handler list
                parameterHandlerObj.AddParameter(Addin.Context, femModelReference.Container, e.ParameterName, e.ReferenceValue);
            }
        }

        /// <summary>
        /// An event handler to parameter deletion events
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnParameterDeleted(object obj, OnParameterDeletedEventArgs e)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnParameterDeleted event dismissed due to Addin Unloading process");
                return;
            }

            RemotingEventHelper.FrameworkAsynchronousEvent(OnParameterDeletedEvt);
            void OnParameterDeletedEvt()
            {
                System.Console.WriteLine("FEM: OnParameterDeleted called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
                DataReference femModelReference = Addin.GetFEMModel(Addin.Context, this.parent.ModelHash);
                ParameterHandlerObject parameterHandlerObj = Addin.GetFEMParameterHandlerObj(Addin.Context, femModelReference.Container);

                // Delete the parameter and update the parameter handler list
                parameterHandlerObj.DeleteParameter(Addin.Context, femModelReference.Container, e.ParameterName);
            }
        }

        /// <summary>
        /// An event handler to release acle events
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnRequestACLELicense(object obj, OnRequestACLEReleaseEventArgs e)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnRequestACLELicense event dismissed due to Addin Unloading process");
                return;
            }

            RemotingEventHelper.FrameworkAsynchronousEvent(OnRequestACLELicenseEvt);
            void OnRequestACLELicenseEvt()
            {
                System.Console.WriteLine("FEM: OnRequestACLELicense called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
                ACLEHelper.RequestACLELicense(e.OperationName);
            }
          
        }

        /// <summary>
        /// An event handler to model save events
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnSaveProject(object obj, EventArgs e)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnSaveProject event dismissed due to Addin Unloading process");
                return;
            }

            RemotingEventHelper.FrameworkAsynchronousEvent(OnSaveProjectEvt);
            void OnSaveProjectEvt()
            {
                System.Console.WriteLine("FEM: OnSaveProject called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
                UIManager.Instance.InvokeOperation(typeof(SaveProjectOperation));
            }
        }

        /// <summary>
        /// Save the temporary FEDB into the true client's one.
        /// </summary>
        /// <param name="obj">not used</param>
        /// <param name="e">not used</param>
        public void OnTemporaryFEDBSave(object obj, OnTemporaryFEDBSaveEventArgs e)
        {
            if (Addin.Unloading)
            {
                System.Console.WriteLine("FEM: OnTemporaryFEDBSave event dismissed due to Addin Unloading process");
                return;
            }


            System.Console.WriteLine("FEM: OnTemporaryFEDBSave called on Melmedex.FEModeler.Core.Commands.FEModelerEventHandlers");
            RemotingEventHelper.FrameworkAsynchronousEvent(OnTemporaryFEDBSaveEvt);
            void OnTemporaryFEDBSaveEvt()
            {
                // UpdateFileFromTemporary takes the project path as its destination and the
                // editor's file name as the source to move. The FEM file is handled before the RSX
                // file, and each path property is set only after its file has been moved or
                // reused.
                DataReference femModelReference = Addin.GetFEMModel(Addin.Context, this.parent.ModelHash);

                // Get the FEDB file path
                string projectFEMFilePath = Addin.GetFEMFilePath(Addin.Context, femModelReference.Container);

                // Get the FEDB existing file if any
                DataReference femFileReference = DataModelHelper.GetProperty<DataReference>(Addin.Context, femModelReference, "FEMFile");

                // Reuse the file if it already exists, or use the desired filename otherwise
                this.UpdateFileFromTemporary(femModelReference, "FEMFile", femFileReference, Addin.GetFEMFileTypeRef(Addin.Context), projectFEMFilePath, e.FEMFilename);
                
                // Update the path property
                Addin.SetPropertyForProjectFile(Addin.Context, femModelReference, "FEMFilePath", projectFEMFilePath);

                // Get the RSX file path
                string projectRSXFilePath = Addin.GetRSXFilePath(Addin.Context, femModelReference.Container);

                // Get the RSX existing file if any
                DataReference rsxFileReference = DataModelHelper.GetProperty<DataReference>(Addin.Context, femModelReference, "RSXFile");

                // Reuse the file if it already exists, or use the desired filename otherwise
                this.UpdateFileFromTemporary(femModelReference,"RSXFile",rsxFileReference, Addin.GetRSXFileTypeRef(Addin.Context), projectRSXFilePath, e.RSXFilename);

                // Update the path property
                Addin.SetPropertyForProjectFile(Addin.Context, femModelReference, "RSXFilePath", projectRSXFilePath);

                // After having a clean save, we have to exit (in save and exit mode).
                if (e.Interactive)
                {
                    // Reached only after both files are in place, and only for an interactive
                    // save, which then continues as save and exit.
                    ExitCommand command = new ExitCommand();
                    command.SetContainer(femModelReference.Container);
                    command.SetOption(ExitCommand.ExitOptions.SaveAndExit);
                    ((IProtectedContext)Addin.Context.RootContext).PretendToInvoke(command);
                }
            }
        }
        #endregion

        #region Private Methods and Event handling an listening

        /// <summary>
        /// Connect a set of events
        /// </summary>
        private void ConnectEvents()
        {
            // OnModified and OnTargetConfigurationCreated share one handler. DisconnectEvents must
            // list the same names with the same delegates, otherwise a handler stays attached to
            // the editor.
            this.parent.ConnectEvent("OnAssembliesModified", this.OnAssembliesModified);
            this.parent.ConnectEvent("OnMessageToPublish", this.OnMessageToPublish);
            this.parent.ConnectEvent("OnModified", this.OnDeleteUpstreamLinkIfAny);
            this.parent.ConnectEvent("OnModelChanged", this.OnModelChanged);

            this.parent.ConnectEvent("OnParameterCreated", this.OnParameterCreated);
            this.parent.ConnectEvent("OnParameterDeleted", this.OnParameterDeleted);
            this.parent.ConnectEvent("OnRequestACLELicense", this.OnRequestACLELicense);
            this.parent.ConnectEvent("OnSaveProject", this.OnSaveProject);
            this.parent.ConnectEvent("OnTargetConfigurationCreated", this.OnDeleteUpstreamLinkIfAny);
            this.parent.ConnectEvent("OnTemporaryFEDBSave", this.OnTemporaryFEDBSave);
        }

        /// <summary>
        /// Disconnect a set of events
        /// </summary>
        /// <param name= "keepSaveEvents">Argument which allow to keep save events before save operation (cleaning).</param>
        private void DisconnectEvents(bool keepSaveEvents)
        {
            this.parent.DisconnectEvent("OnAssembliesModified", this.OnAssembliesModified);
            this.parent.DisconnectEvent("OnMessageToPublish", this.OnMessageToPublish);
            this.parent.DisconnectEvent("OnModified", this.OnDeleteUpstreamLinkIfAny);
            this.parent.DisconnectEvent("OnModelChanged", this.OnModelChanged);

            this.parent.DisconnectEvent("OnParameterCreated", this.OnParameterCreated);
            this.parent.DisconnectEvent("OnParameterDeleted", this.OnParameterDeleted);
            this.parent.DisconnectEvent("OnRequestACLELicense", this.OnRequestACLELicense);
            this.parent.DisconnectEvent("OnSaveProject", this.OnSaveProject);
            this.parent.DisconnectEvent("OnTargetConfigurationCreated", this.OnDeleteUpstreamLinkIfAny);

            // Only the temporary-save event is optional here; every other handler is always
            // removed.
            if (!keepSaveEvents)
            {
                this.parent.DisconnectEvent("OnTemporaryFEDBSave", this.OnTemporaryFEDBSave);
            }
        }

        /// <summary>
        /// Update file reference from temp with target file (desiredFileName) if not already existing.
        /// </summary>
        /// <param name="femModelReference">Datamodel reference for external file management property.</param>
        /// <param name="femModelPropertyName">String representing the datamodel property which should be updated after operation.</param>
        /// <param name="fileReference">Datamodel reference for external file one.</param>
        /// <param name="fileTypeReference">Datamodel reference of associated file type.</param>
        /// <param name="desiredFileName">String which represent the final file path.</param>
        /// <param name="temporaryFilePath">String which represent the temporary file from mechanical.</param>
        private void UpdateFileFromTemporary(DataReference femModelReference, string femModelPropertyName, DataReference fileReference, DataReference fileTypeReference,
                                             string desiredFileName, string temporaryFilePath)
        {
            // First save for this property: the temporary file becomes the project file, is
            // registered and associated with the container, and the new reference is stored.
            // File.Move throws if the destination already exists, and then nothing is registered.
            // Otherwise the existing reference is kept. If the editor already wrote to its
            // location nothing moves, and if that location is read-only the temporary file stays
            // where it is.
            if (fileReference == null)
            {
                // Rename the file
                File.Move(temporaryFilePath, desiredFileName);

                // Register the file
                fileReference = RegisterFileCommand.InvokeAndWait(Addin.Context, desiredFileName, null, fileTypeReference);

                // Associate the file to the project
                AssociateFileWithContainerCommand.InvokeAndWait(Addin.Context, fileReference, femModelReference.Container);

                // Update the property
                DataModelHelper.SetProperty<DataReference>(Addin.Context, femModelReference, femModelPropertyName, fileReference);
            }
            else
            {
                // Get the actual location of the file reference
                string actualFileLocation = DataModelHelper.GetProperty<string>(Addin.Context, fileReference, "Location");

                // If both temporary file and actual location are different, bump the file reference
                if (actualFileLocation != temporaryFilePath)
                {
                    // Replace the target file only when it does not exist or is writable. Read-only targets 
                    // (mainly '.rsx' files of archived projects) are left untouched.
                    if (!File.Exists(actualFileLocation) || !FileSystem.IsReadOnly(actualFileLocation))
                    {
                        // Backup the file reference to the previous location
                        Addin.Context.Project.FileManager.MoveFileToBackup(actualFileLocation);

                        // Remove the file reference obsolete file if it still exists
                        if (File.Exists(actualFileLocation))
                        {
                            // File.Move on .NET Framework does not overwrite an existing
                            // destination, so the old file must be gone before the temporary file
                            // is moved onto its location.
                            File.Delete(actualFileLocation);
                        }

                        // And finally move the file reference to the FEModel
                        File.Move(temporaryFilePath, actualFileLocation);
                    }
                }
            }
        }
        #endregion
    }
}
