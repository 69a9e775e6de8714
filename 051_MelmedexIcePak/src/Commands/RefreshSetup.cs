/*
 * Refreshes an IcePak setup cell from its modified upstream containers and reports progress as it
 * goes. Execute reads the setup and project data objects under a read lock and makes sure the
 * launcher is running for the setup's connection. It then builds a forward-slash project path and
 * walks the upstream containers. Each container is handled by the first matching input type:
 * geometry, heat loss or project. Each branch processes the input, records InputType under a write
 * lock and marks the cell Solved. The resulting success flag, together with the upstream count,
 * picks the final refreshed signal and progress message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.IceUtils;
using Melmedex.IcePak.DataModel;

namespace Melmedex.IcePak.Commands
{
    using Addin = Melmedex.IcePak.Core.Addin;
    using IcepakUtilities = Melmedex.IcePak.Core.Utilities;
    using Utilities = Melmedex.IceUtils.Utilities;

    /// <summary>
    /// Updates the given IceCell system
    /// </summary>
    [Command(CommandExposureLevel.OnlyForMelmedex)]
    public class RefreshSetup : ICommand
    {
        /// <summary>
        /// Container object reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Upstream container references to refresh
        /// </summary>
        [Parameter(IsOptional=true, Default = null)]
        public ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh;

        /// <summary>
        /// Indicates whether the command runs in batch mode
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool IsBatchMode;

        /// <summary>
        /// Runs the command through the context's async invocation and blocks until it finishes,
        /// always in batch mode; UpstreamContainersToRefresh stays at its null default.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new RefreshSetup { Container = Container, IsBatchMode = true }).Wait();
        }

        /// <inheritdoc/>
        public void Execute(IFullContext context)
        {
            // Without a container there is nothing to look up, so the command fails before
            // querying upstream data.
            if (this.Container == null)
            {
                throw new ArgumentNullException("Container", Message.Format("Container cannot be null"));
            }

            // Read the upstream data source container
            ReadOnlyCollection<DataContainerReference> refreshContainers = GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container, null);

            // The upstream list above is fetched before this lookup, so the query runs even when
            // the method returns early below.
            DataObjectContainer container = context.Project.GetContainerObject(this.Container, Addin.IcepakContainerKey) as DataObjectContainer;

            // A cell missing either the setup or the project data object returns quietly, with no
            // progress updates and no refreshed signal.
            if (!container.HasDataObject<SetupDataObject>("SetupDataObject")
                 || !container.HasDataObject<IcePakProjectDataObject>("IcePakProject"))
            {
                return;
            }
            SetupDataObject setupdo = null;
            IcePakProjectDataObject ipdo = null;

            
            string project = string.Empty;
            Guid connectionguid;
            // Values are copied out under the read lock so the launcher check and path building
            // can run after the lock is released; setupdo is kept and later changed under a write
            // lock.
            using (context.ContainerReadLock(this.Container))
            {
                setupdo = container.GetDataObject<SetupDataObject>("SetupDataObject");
                connectionguid = setupdo.ConnectionGuid;
                ipdo = container.GetDataObject<IcePakProjectDataObject>("IcePakProject");
                project = ipdo.Project;
            }

            // If no running instance matches this setup's connection GUID, the launcher is closed
            // and the cell reopened through EditCommand, so later SendMessage calls have a live
            // target.
            if (!IceLauncher.IsIcepakRunning(connectionguid))
            {
                IceLauncher.Close();                
                EditCommand.InvokeAndWait(this.Container, true, null);
            }

            IcepakUtilities.ApplicationBusyException(context, this.Container);
            //Indicate Task Start
            var taskDetails = Message.Format("Refreshing Icepak...");
            Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, true,
                taskDetails, false, 0);

            // Example: working directory C:\w\sys with project p gives C:\w\sys\p on Windows,
            // which the Replace turns into C:/w/sys/p; later file paths are appended to it with
            // "/".
            string workingdir = Utilities.GetSystemWorkingDirectory(context, Container, Addin.ContainerInfo.SystemName);
            StringBuilder pathBuild = new StringBuilder();
            pathBuild.AppendFormat(@"{0}{1}{2}", workingdir, Path.DirectorySeparatorChar, project);
            pathBuild.Replace(@"\", "/");
            project = pathBuild.ToString();


            Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                "", true, 25);
            // Stays false unless a branch sets it, so with no upstream containers the final step
            // takes the "no new geometry" path.
            bool success = false;

            // Branches are tested in a fixed order per container, so one holding both geometry and
            // heat loss is treated as geometry; containers that match no type leave success
            // unchanged.
            foreach (DataContainerReference refreshContainer in refreshContainers)
            {
                try
                {
                    if (Utilities.GetDataReferenceFromContainerByType("Geometry", context, refreshContainer) != null)
                    {
                        taskDetails = Message.Format("Refreshing input Geometry...");
                        Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                            "", true, 35);
                        // On failure, progress is closed at 75 and the whole command returns,
                        // skipping the remaining containers and the refreshed signal.
                        bool retVal = IcepakUtilities.ProcessInputGeometry(context, Container, project);

                        if (!retVal)
                        {
                            Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                                "", true, 75, true);
                            return;
                        }

                        // InputType is written under a write lock because setupdo belongs to the
                        // container and was read only under a read lock.
                        using (context.ContainerWriteLock(Container))
                        {
                            setupdo.InputType = "Geometry";
                        }
                        Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                            "", true, 75);

                        string filename = string.Empty;
                        StringBuilder filenameBuild = new StringBuilder();
                        filenameBuild.AppendFormat("{0}/model_dm", project);
                        filename = filenameBuild.ToString();

                        // The model_dm path is quoted when the file exists, e.g.
                        // "C:/w/sys/p/model_dm"; otherwise an empty argument is sent.
                        if (System.IO.File.Exists(filename))
                        {
                            filenameBuild.Remove(0, filenameBuild.Length);
                            filenameBuild.AppendFormat("\"{0}\"", filename);
                            filename = filenameBuild.ToString();
                        }
                        else
                        {
                            filename = "";
                        }

                        // While design points are updating, the parametric variant of the refresh
                        // message is sent instead of the plain one.
                        if (context.Project.Status.IsUpdatingDesignPoints)
                        {
                            IceLauncher.SendMessage(context, setupdo.GetDataReference(), "REFRESH_INPUT_PARAMETRIC", filename);
                        }
                        else
                        {
                            IceLauncher.SendMessage(context, setupdo.GetDataReference(), "REFRESH_INPUT", filename);
                        }
                        // The geometry outcome comes from the launcher's refresh state for this
                        // connection, not from ProcessInputGeometry, which only decides whether to
                        // continue.
                        success = IceLauncher.GetRefreshInputState(connectionguid);
                        Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                            "", true, 95);
                        Utilities.SetIceCellState(context, setupdo.GetDataReference(), State.Solved);
                    }
                    else if (Utilities.GetDataReferenceFromContainerByType("PrirezaHeatLossDataObject", context, refreshContainer) != null)
                    {
                        taskDetails = Message.Format("Refreshing input heat loss...");
                        Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                            "", true, 35);
                        // Same early-exit pattern as the geometry branch: a false result closes
                        // progress at 75 and ends the command.
                        bool retVal = IcepakUtilities.ProcessInputHeatLoss(context, Container, project);

                        if (!retVal)
                        {
                            Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                                "", true, 75, true);
                            return;
                        }

                        using (context.ContainerWriteLock(Container))
                        {
                            setupdo.InputType = "PrirezaHeatLossDataObject";
                        }
                        Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                            "", true, 75);
                        // retVal can only be true here, because the false case returned above.
                        success = retVal;
                        Utilities.SetIceCellState(context, setupdo.GetDataReference(), State.Solved);
                    }
                    else if (Utilities.GetDataReferenceFromContainerByType("IcePakProject", context, refreshContainer) != null)
                    {
                        context.ProgressMonitor.TaskDetails = Message.Format("Refreshing input project");
                        context.ProgressMonitor.TaskStatus = Message.Format("Refreshing input project...");

                        // The project input is processed against this loop's upstream container,
                        // and the returned reference is used to pull its data into the local
                        // project path.
                        DataReference sdr = IcepakUtilities.ProcessInputProject(context, refreshContainer, ipdo);
                        IcepakUtilities.RetrieveProjectData(context, sdr, project);
                        context.ProgressMonitor.UpdateTask(90, new Dictionary<string, object>());
                        using (context.ContainerWriteLock(Container))
                        {
                            setupdo.InputType = "IcePakProject";
                        }

                        IceLauncher.SendMessage(context, setupdo.GetDataReference(), "REFRESH_INPUT", "");
                        // For a project input, the outcome comes from the solver's refresh state.
                        success = IceLauncher.GetRefreshInputState(connectionguid);
                        Utilities.SetIceCellState(context, setupdo.GetDataReference(), State.Solved);
                        // A project input ends the loop, so any later upstream containers are not
                        // processed.
                        break;
                    }                   
                }
                catch (Exception)
                {
                    throw;

                }
            }

            // success reflects the last container that matched a branch, because each matching
            // branch overwrites it.
            if (success)
            {
                Utilities.SignalRefreshed(context, this.Container, Addin.IcepakContainerKey);
                //Indicate Task End
                taskDetails = Message.Format("Refreshing input geometry...Done");
                Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                         "", true, 100, true);
            }
            else
            {
                // An empty upstream list still signals the cell as refreshed, so it is treated as
                // up to date rather than failed.
                if (refreshContainers.Count == 0)
                {
                    Utilities.SignalRefreshed(context, this.Container, Addin.IcepakContainerKey);
                    //Indicate Task End
                    taskDetails = Message.Format("Refreshing input geometry...No new geometry available");
                    Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                             "", true, 100, true);
                }
                else
                {
                    //Indicate Task End
                    taskDetails = Message.Format("Refreshing input geometry...User cancled the operation");
                    // Upstream containers existed but none left success true; the cell is not
                    // signaled as refreshed.
                    Utilities.UpdateProgress(context, false, false, taskDetails, taskDetails, false,
                             "", true, 100, true);
                }                
            }            
        }
    }
}
