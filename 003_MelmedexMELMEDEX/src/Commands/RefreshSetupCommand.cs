using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.MELMEDEX;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.Core.DataTransfer;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.MELMEDEX.Commands
{
    /// <remarks>
    /// This command has side effects in the container.
    /// </remarks>
    [DocumentCommand(Namespace = "MAPDL", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Undocumented)]
    public class RefreshSetupCommand : ICommand
    {
        private DataContainerReference container;

        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            // get the MapdlSetup data reference
            DataReference dr = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);

            // A read lock is enough here because the setup is only inspected; it is released
            // before the backup and file work start.
            using (context.ContainerReadLock(dr.Container))
            {
                SetupDataObject setup = context.Project.Bind<SetupDataObject>(dr);
                Connection conn = Connection.GetConnection(setup.ConnectionGuid);
                // A live connection means the solver may still hold files in the working
                // directory, so refreshing underneath it is refused.
                if (conn != null && conn.IsAlive())
                {
                    throw new ApplicationBusyException(Message.Format("Please close Mechanical APDL to continue."));
                }
            }

            //backup the upstream, in case an ill-formed APDL script
            //corrupts our directory so that it's unusable.
            ContainerHelpers.Backup(context, Container);

            // compute working directory
            string uniqueDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            string tempDir = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueDir, "MELMEDEX");
            // Later steps list, write and delete files in this directory, so it must exist before
            // any of them run.
            if (!System.IO.Directory.Exists(tempDir))
            {
                System.IO.Directory.CreateDirectory(tempDir);
            }

            // Clear lock files, if any.
            string[] lockFiles = System.IO.Directory.GetFiles(tempDir, "*.lock");
            // Lock files left by an earlier solver session are removed so they cannot block the
            // files written below.
            foreach (string fileName in lockFiles)
            {
                System.IO.File.Delete(fileName);
            }

            {
                // Retrieve files from upstream
                bool doSignalModified = RetrieveTransferData(context, tempDir);

                // Write the input file
                FileHelpers.WriteInputFiles(context, Container, tempDir);

                // clean up unused files from previous runs
                CleanupFiles(context, Container, tempDir);

                // Let other components know my run inputs have
                // changed in case something still depends on the
                // inputs (this happens when the user presses doRefresh
                // while the design point is solved).
                if (doSignalModified)
                {
                    // The modified signal is sent only when a changed upstream source was actually
                    // pulled; a standalone system with no sources skips it.
                    using (context.ContainerWriteLock(Container))
                    {
                        context.Project.SignalModified(Container);
                    }
                }
                //we just told everyone that we're modified
                //but we're not done refreshing yet.  So tell
                //everyone we've refreshed and the information
                //is complete.
                using (context.ContainerWriteLock(Container))
                {
                    // The refreshed signal is always sent, even when nothing changed, and it comes
                    // after the modified signal so the refresh ends up marked complete.
                    context.Project.SignalRefreshed(Container);
                }
            }
        }
        
        /// <summary>
        /// Goes through all of the files in the container's working directory and deletes files that aren't part of the run input
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="workingDir"></param>
        private static void CleanupFiles(IFullContext context, DataContainerReference container, string workingDir)
        {
            // get all the necessary files
            List<string> filesToKeep = Melmedex.MELMEDEX.Commands.CleanSetupCommand.GetFilesToKeep(context, container, true);
            // Only restart files are checked against the keep list; other files in the working
            // directory are left alone.
            List<string> restartFiles = FileHelpers.GetRestartFiles(workingDir);

            // loop through the files in the working directory and delete unused ones
            foreach (string file in restartFiles)
            {
                // delete file if it is not needed anymore
                if (!filesToKeep.Contains(System.IO.Path.GetFileName(file)))
                {
                    // Names are compared without the path, so the keep list must contain bare file
                    // names.
                    System.IO.File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Gets any files requested from the upstream data and puts them in the working directory.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="workingDir"></param>
        private bool RetrieveTransferData(IFullContext context, string workingDir)
        {
            bool retVal = false;
            //delete transfer files; some may need refreshing, and we'd rather right away fail than
            //later try to write out files and get confused.
            using (context.ContainerWriteLock(this.Container))
            {
                var transferDataDataRefs = context.Project.GetDataReferencesByType(this.Container, "DataTransferData");
                // Deleted transfer entries are removed from this container object after their
                // files are gone.
                var containerObject = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(this.Container, Addin.MelmedexMagicKey);
                DataReference setupDrCache = null;
                // The container lock is suspended because the lookup below takes its own locks on
                // the same container.
                using (context.SuspendContainerLock(this.Container))
                {
                    setupDrCache = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", this.Container);
                }

                foreach (DataReference transferDataDr in transferDataDataRefs)
                {
                    var transferData = context.Project.Bind<DataTransferDataObject>(transferDataDr);
                    // A deleted entry is unlinked from the setup list it belongs to, has its files
                    // removed and then has its data object deleted, so the working directory and
                    // model stay in step.
                    if (transferData.Deleted)
                    {
                        if (transferData is Melmedex.MELMEDEX.DataModel.IMelmedexInputFile)
                        {
                            context.Project.Bind<Melmedex.MELMEDEX.DataModel.SetupDataObject>(setupDrCache).InputFiles.Remove(transferDataDr);
                        }
                        else
                        {
                            context.Project.Bind<Melmedex.MELMEDEX.DataModel.SetupDataObject>(setupDrCache).ReferenceFiles.Remove(transferDataDr);
                        }
                        transferData.DeleteData(context, workingDir);
                        containerObject.DeleteDataObject(context.Project.Bind<DataTransferDataObject>(transferDataDr));
                    }
                    else
                    {
                        //update files that changed if we didn't just delete the
                        //thing we were about to update.
                        Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>> sources = null;
                        // The set of modified upstream containers is fetched again for each
                        // transfer entry, with the lock suspended for the call.
                        using (context.SuspendContainerLock(this.Container))
                        {
                            sources = context.GetModifiedUpstreamContainers(this.Container);
                        }

                        foreach (var kvp in sources)
                        {
                            // An entry with no upstream container is refreshed for every modified
                            // source group; otherwise it is refreshed only when its upstream
                            // container is in that group.
                            if (transferData.UpstreamContainer == null || kvp.Value.Contains(transferData.UpstreamContainer))
                            {
                                //get the updated key from the upstream;
                                //it gets regenerated during a call to
                                //CopyAndUpdateDataReference(); the old key does
                                //not map the file to the correct place
                                Dictionary<string, object> args = new Dictionary<string, object>();
                                // The stored key is passed so the upstream can return the
                                // reference regenerated for this connection.
                                args.Add("ConnectionKey", transferData.Key);
                                DataReference upstreamNewDataObj = null;
                                // The upstream call runs with this container's lock suspended, so
                                // it can work on other containers while it executes.
                                using (context.SuspendContainerLock(this.Container))
                                {
                                    var upstreamNewDataObjObj = context.InvokeMethodAndWait(transferData.Data, "RetrieveData", new ArgumentDictionary(args));
                                    upstreamNewDataObj = (DataReference)upstreamNewDataObjObj;
                                }
                                // A null reference means the upstream could not supply the data;
                                // failing here stops the refresh before any stale file gets
                                // written.
                                if (upstreamNewDataObj == null)
                                {
                                    throw new UserReadableFailureException(Message.Format("Failed to refresh upstream data. You may need to update upstream cells."));
                                }
                                try
                                {
                                    transferData.RetrieveData(context, upstreamNewDataObj, workingDir);
                                }
                                catch (System.IO.IOException)
                                {
                                    throw new UserReadableFailureException(Message.Format("Failed to refresh upstream data. You may need to update upstream cells."));
                                }

                                //don't do this for the standalone system path, where there
                                //are no sources.
                                if (!retVal && kvp.Value.Count > 0)
                                {
                                    retVal = true;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }
    }
}
