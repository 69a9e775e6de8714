[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Melmedex.MultiphysicsCoupling.GUI")]

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

    /// <summary>
    /// A <see cref="MonitorHandler"/> that monitors the informational file
    /// generated from the underlying engine.
    /// </summary>
    internal class SolutionInformationHandler : MonitorHandler
    {
        /// <summary>
        /// The <see cref="SolutionInformationModel"/> to be filled out.
        /// </summary>
        private SolutionInformationModel informationModel;

        /// <summary>
        /// Initializes a new instance of <see cref="SolutionInformationHandler"/> class.
        /// </summary>
        /// <param name="context">The context under which the monitor file is to be read.</param>
        /// <param name="container">The data container from which files are handled.</param>
        /// <param name="filesHandler">The files handler.</param>
        public SolutionInformationHandler(IFullContext context, DataContainerReference container, FilesHandler filesHandler) :
            base(context, container, filesHandler.InformationFile.FilePath)
        {
            // The model is shared per container, so every handler built for the same container
            // fills the same instance.
            this.informationModel = SolutionInformationModel.GetInstance(container);
        }

        #region IDisposable
        /// <summary>
        /// Dispose of allocated resources
        /// </summary>
        public new void Dispose()
        {
            // The base is disposed first so the monitor stops raising change callbacks before the
            // model reference is cleared below.
            base.Dispose();

            // The files handler is looked up again through the factory because the constructor
            // argument is not kept.
            FilesHandler filesHandler =
            ((CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container)).FilesHandler;
            string oldFile = filesHandler.InformationFile.FilePath;
            this.informationModel = null;
            // A null or empty final name leaves the scratch file where it is, but the relative
            // path below is still overwritten.
            string newFile = this.FinalSCLFile;
            if (!string.IsNullOrEmpty(oldFile) && !string.IsNullOrEmpty(newFile))
            {
                if (File.Exists(oldFile))
                {
                    // Move the file to be explicitly named.
                    string explicitNewFile = newFile;
                    // When the final name is relative it is placed beside the scratch file;
                    // Path.Combine returns the final name unchanged if it is already rooted.
                    string dirName = Path.GetDirectoryName(oldFile);
                    if (dirName != null)
                    {
                        explicitNewFile = Path.Combine(dirName, newFile);
                    }

                    // If the scratch file already carries the final name there is nothing to move
                    // or delete.
                    if (oldFile != explicitNewFile)
                    {
                        // File.Move throws when the target exists, so an existing final file is
                        // kept and the scratch copy is removed instead.
                        if (File.Exists(explicitNewFile))
                        {
                            // Since the scratch log file already exists, we want to make sure 
                            // that we clean up this file.
                            try
                            {
                                File.Delete(oldFile);
                            }
                            catch (IOException)
                            {
                                // Leave the file and it will be cleaned-up with the working directory.
                            }
                        }
                        else
                        {
                            try
                            {
                                // A file removed between the File.Exists check and the move raises
                                // FileNotFoundException, which is ignored here.
                                File.Move(oldFile, explicitNewFile);
                            }
                            catch (FileNotFoundException)
                            {
                                // This could happen if the TC log file does not exist
                            }
                        }
                    }
                }
            }

            // This runs even when no move happened, so the information file always points at the
            // final name after disposal.
            filesHandler.InformationFile.RelativePath = newFile;

            // No finalizer is shown on this class; the call only stops any finalizer a base class
            // may declare.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region MonitorHandler Overrides

        /// <summary>
        /// Callback method for when the information file does change
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="fileSystemEventArgs">File System Event Args</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected override void MonitoredFileChangedHandler(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            // The method is already synchronized on this handler; this lock also serializes with
            // the model's own locks, which lock on the model itself. A callback arriving after
            // disposal finds the model null and is ignored.
            SolutionInformationModel model = this.informationModel;
            if (model == null)
            {
                return;
            }

            lock (model)
            {
                // The default argument lets the entity decide whether the file has changed before
                // rereading it.
                model.Refresh();
            }
        }

        /// <summary>
        /// Callback method for when the informaiton file is created
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="fileSystemEventArgs">File System Event Args</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected override void MonitoredFileCreationHandler(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            // The override only adds synchronization around the base handling of creation.
            base.MonitoredFileCreationHandler(sender, fileSystemEventArgs);
        }
        #endregion
    }

    /// <summary>
    /// Event Arguments for <see cref="SolutionInformationModel"/> per for model modification.
    /// </summary>
    public class SolutionInformationEventArgs : EventArgs
    {
        /// <summary>
        /// The new data 
        /// </summary>
        public string Data;

        /// <summary>
        /// Flag to state that this argument pertains to a reset.
        /// </summary>
        public bool Reset;
    }

    /// <summary>
    /// Provides access to the contents of the information file for a given Multiphysics Coupling engine.
    /// </summary>
    internal class SolutionInformationModel
    {
        #region Fields

        /// <summary>
        /// The dictionary of instances
        /// </summary>
        private static Dictionary<DataContainerReference, SolutionInformationModel> instances =
            new Dictionary<DataContainerReference, SolutionInformationModel>();

        /// <summary>
        /// The <see cref="SolutionInformationEntity"/> for the underlying file.
        /// </summary>
        private SolutionInformationEntity solutionInformation;

        #endregion

        /// <summary>
        /// Prevents a default instance of the <see cref="SolutionInformationModel"/> class from being created.
        /// </summary>
        private SolutionInformationModel()
        {
        }

        #region Events

        /// <summary>
        /// Raised when the log file is modified
        /// </summary>
        public event EventHandler<SolutionInformationEventArgs> LogModified;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the solution log
        /// </summary>
        public SolutionInformationEntity SolutionInformation
        {
            get
            {
                return this.solutionInformation;
            }

            set
            {
                lock (this)
                {
                    // Assigning the same entity again is a no-op, which avoids a duplicate
                    // subscription and a spurious reset.
                    if (!ReferenceEquals(value, this.solutionInformation))
                    {
                        if (this.SolutionInformation != null)
                        {
                            // The old entity is unsubscribed so it can no longer push text into
                            // this model after replacement.
                            this.SolutionInformation.LogModified -= this.SolutionLog_LogModified;
                        }

                        this.solutionInformation = value;

                        if (this.SolutionInformation != null)
                        {
                            this.SolutionInformation.LogModified += this.SolutionLog_LogModified;
                        }

                        // Subscribers first get a reset carrying the new entity's whole text, or
                        // an empty string when it is null, then a refresh picks up any newer
                        // content.
                        this.Reset();
                        this.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the text content of the file.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                if (this.SolutionInformation != null)
                {
                    return this.SolutionInformation.Text;
                }

                return string.Empty;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the instance of this SL
        /// </summary>
        /// <param name="container">The container to search on</param>
        /// <returns>An instance.</returns>
        public static SolutionInformationModel GetInstance(DataContainerReference container)
        {
            // The dictionary is static and unlocked, so concurrent first calls for one container
            // could race.
            if (instances.ContainsKey(container))
            {
                return instances[container];
            }
            else
            {
                SolutionInformationModel model = new SolutionInformationModel();
                // Entries live until RemoveInstance or ClearAllInstances is called; nothing here
                // removes them on dispose.
                instances.Add(container, model);
                return model;
            }
        }

        /// <summary>
        /// Removes the instance.
        /// </summary>
        /// <param name="container">The container.</param>
        public static void RemoveInstance(DataContainerReference container)
        {
            if (instances.ContainsKey(container))
            {
                instances.Remove(container);
            }
        }

        /// <summary>
        /// clears all instances
        /// </summary>
        public static void ClearAllInstances()
        {
            instances.Clear();
        }

        /// <summary>
        /// Refreshes the data in the solution log.
        /// </summary>
        /// <param name="refresh">if set to <c>true</c> force reread of the log, otherwise we might only read the log if we identify it has changed.</param>
        public void Refresh(bool refresh = false)
        {
            if (this.SolutionInformation != null)
            {
                this.SolutionInformation.Refresh(refresh);
            }
        }

        /// <summary>
        /// Completes a full reset of the text.
        /// </summary>
        public void Reset()
        {
            this.Reset(this.Text);
        }

        /// <summary>
        /// Determines if the given method is subscribed as a <see cref="LogModified"/> event.
        /// </summary>
        /// <param name="logFileModifiedEvent">The method to check for subscription.</param>
        /// <returns>True if the method is subscribed.</returns>
        public bool IsSubscribed(EventHandler<SolutionInformationEventArgs> logFileModifiedEvent)
        {
            // Delegate equality compares target and method, so a handler built from the same
            // instance method matches.
            return this.LogModified != null && Array.Exists(
                this.LogModified.GetInvocationList(),
                new Predicate<Delegate>(logFileModifiedEvent.Equals));
        }

        /// <summary>
        /// Handles the LogModified event of the SolutionLog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="SolutionInformationEventArgs"/> instance containing the event data.</param>
        private void SolutionLog_LogModified(object sender, SolutionInformationEventArgs eventArgs)
        {
            // A reset from the entity replaces the subscribers' text; anything else is forwarded
            // as data to append.
            if (eventArgs.Reset)
            {
                this.Reset(eventArgs.Data);
            }
            else
            {
                this.Append(eventArgs.Data);
            }
        }

        /// <summary>
        /// Raise the log modifed event
        /// </summary>
        /// <param name="data">Any new data</param>
        private void Append(string data)
        {
            lock (this)
            {
                if (this.LogModified != null)
                {
                    // Each subscriber is invoked separately, in registration order.
                    foreach (Delegate modifiedEvent in this.LogModified.GetInvocationList())
                    {
                        EventHandler<SolutionInformationEventArgs> f
                            = modifiedEvent as EventHandler<SolutionInformationEventArgs>;
                        if (f != null)
                        {
                            // Handlers are invoked synchronously, so appended chunks and resets
                            // reach subscribers in the order they were raised.
                            f(
                                this,
                                new SolutionInformationEventArgs() { Data = data, Reset = false });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the log text.
        /// </summary>
        /// <param name="data">The new text.</param>
        private void Reset(string data)
        {
            lock (this)
            {
                if (this.LogModified != null)
                {
                    foreach (Delegate modifiedEvent in this.LogModified.GetInvocationList())
                    {
                        EventHandler<SolutionInformationEventArgs> f
                            = modifiedEvent as EventHandler<SolutionInformationEventArgs>;
                        if (f != null)
                        {
                            // Same synchronous dispatch as Append, with Reset set so receivers
                            // discard earlier text.
                            f(
                                this,
                                new SolutionInformationEventArgs() { Data = data, Reset = true });
                        }
                    }
                }
            }
        }

        #endregion
    }
}
