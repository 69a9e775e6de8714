using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IcePak.DataModel;
using Melmedex.IcePak.Core;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Preference.Queries;
using Melmedex.Utilities;
using Melmedex.Core.Preference;
using Melmedex.ProjectSchematic.Update;
using System.IO;
using System.Globalization;
using Melmedex.IcePak.Queries;
using Melmedex.IceUtils;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic.Queries;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Schema;
namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// <summary>
    /// User can launch the Icepak application by executing the Edit command
    /// </summary>
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.IcePak.Core.Addin:SetupContainer", "Edit")]
    [Command]
    public class EditCommand : ICommand
    {
        /// <summary>
        /// Setup Data Container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Passing True will run Icepak in interactive mode
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool Interactive;

        /// <summary>
        /// Optional parameter to specify the system coordinate to be displayed in the application title
        /// </summary>
        [Parameter(IsOptional = true)]
        public string SystemCoordinate;

        // This method implements the behavior of this command.
        public static void InvokeAndWait(DataContainerReference Container, bool Interactive = true, string SystemCoordinate = null)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new EditCommand { Container = Container, Interactive = Interactive, SystemCoordinate = SystemCoordinate }).Wait();
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool Interactive, string SystemCoordinate)
        {
            context.InvokeAsync(new EditCommand { Container = Container, Interactive = Interactive, SystemCoordinate = SystemCoordinate }).Wait();
        }

        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, bool Interactive, string SystemCoordinate)
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)new EditCommand { Container = Container, Interactive = Interactive, SystemCoordinate = SystemCoordinate }).Wait();
        }

        public void Execute(IFullContext context)
        {

            if (Container == null)
            {
                throw new ArgumentNullException("Container",Message.Format("Container cannot be null"));
            }

            // Get the setupdata data container.
            DataObjectContainer containerObj = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.IcepakContainerKey);
            if (!containerObj.HasDataObject<SetupDataObject>("SetupDataObject") || !containerObj.HasDataObject<IcePakProjectDataObject>("IcePakProject"))
            {
                return;
            }

            // Launch icepak using the appropriate command line switches for :
            // the ice client
            // the connection identifier
            // the project file directory
            // the model data directory for geometry and mesh data if it exists Ex: -dir /project_file_directory/model_dm

            try
            {
                //Get the working directory
                string workingDir = Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(context,this.Container,Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName);
                string icepakProjectDir = Path.Combine(workingDir, Addin.IcepakProjectName);

                // Get the list of modified upstream containers.
                // Before getting those, back up addin files.

                // Get a unique name for the Icepak project.
                string uniqueContainerDirNameStr = (string)GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);

                //backup Geometry files
                List<string> axmFileNames = Melmedex.IceUtils.Utilities.GetBackupAddinFileNames(context, icepakProjectDir, Container);
                context.Project.FileManager.BackupAddinFiles(uniqueContainerDirNameStr, Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName, axmFileNames);

                // Start Icepak.
                string strMessage = Message.Format("Starting Icepak...");
                Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, true, strMessage, false, 0, false);

                // Get the reader and writer lock explicitly to avoid getting a write lock first while
                // holding a read lock, which produces a deadlock.
                SetupDataObject setupDataObj = null;
                IcePakProjectDataObject projectDataObj = null;
                string icepakProj = string.Empty;

                // The data objects are read under a read lock that is released before any write
                // lock is taken below, so a write lock is never requested while this read lock is
                // held.
                using (context.ContainerReadLock(Container))
                {
                    setupDataObj = containerObj.GetDataObject<SetupDataObject>("SetupDataObject");
                    projectDataObj = containerObj.GetDataObject<IcePakProjectDataObject>("IcePakProject");
                    icepakProj = projectDataObj.Project;
                }

                // An empty project name means no project directory has been recorded yet; the
                // directory is created under the working directory and only the bare name is
                // stored, so the stored value stays relative.
                if (string.IsNullOrEmpty(icepakProj))
                {
                    icepakProj = Path.Combine(workingDir, Addin.IcepakProjectName);
                    if(!Directory.Exists(icepakProj))
                        Directory.CreateDirectory(icepakProj);

                    using (context.ContainerWriteLock(Container))
                    {
                        projectDataObj.Project = Addin.IcepakProjectName;
                        icepakProj = Addin.IcepakProjectName;
                    }
                }
                // The project path is rebuilt from the working directory and forward slashes are
                // used throughout, for example "C:\work\proj" becomes "C:/work/proj".
                StringBuilder projSb = new StringBuilder(Path.Combine(workingDir, icepakProj));
                projSb.Replace(@"\", @"/");
                icepakProj = projSb.ToString();
                // Upstream containers are read only after the addin files have been backed up
                // above, so the backup holds the files as they were before any import.
                ReadOnlyCollection<DataContainerReference> modifiedContainers = GetModifiedUpstreamContainersQuery.InvokeAndWait(context,Container);

                bool geometryModified = false;

                // Iterate over the modified upstream containers, copying any modified files
                // and launching a version control dialog for the container if any modified files exist.
                foreach (DataContainerReference containerRef in modifiedContainers)
                {
                    // Determine the data type of the container.
                    // For example "GeometryData" or "MeshData".
                    if (Melmedex.IceUtils.Utilities.GetDataReferenceFromContainerByType("Geometry", context, containerRef) != null)
                    {
                        strMessage = Message.Format("Processing input Geometry...");
                        Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 35, false);
                        // Version control dialog launched for the geometry data container.
                        // Copy the modified geometry files to the model_dm directory.
                        bool success = Melmedex.IcePak.Core.Utilities.ProcessInputGeometry(context, Container, icepakProj);
                        // A failed geometry import marks the progress bar as errored and ends the
                        // command before Icepak is launched.
                        if( !success)
                        {
                            // Update progress bar to show error and terminate.
                            Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false,"", true, 50, true);
                            return;
                        }
                        
                        // Input geometry was processed. Set the input type to geometry.
                        using (context.ContainerWriteLock(Container))
                        {
                            setupDataObj.InputType = "Geometry";
                        }
                        // Only a geometry import sets this flag; it decides whether a model
                        // directory is passed at launch and whether the setup state is reset
                        // afterwards.
                        geometryModified = true;
                        Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 50, false);

                    }
                    else if (Melmedex.IceUtils.Utilities.GetDataReferenceFromContainerByType("PrirezaHeatLossDataObject", context, containerRef) != null)
                    {
                        // Version control dialog launched for the heat loss data container.
                        // Copy the modified heat loss files to the model_dm directory.
                        strMessage = Message.Format("Processing input heat loss...");
                        Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 35, false);
                        bool success = Melmedex.IcePak.Core.Utilities.ProcessInputHeatLoss(context, Container, icepakProj);
                        // A failed heat-loss import ends the command in the same way as a failed
                        // geometry import.
                        if (!success)
                        {
                            // Update progress bar to show error and terminate.
                            Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 50, true);
                            return;
                        }
                        
                        // Input heat loss data was processed. Set the input type.
                        using (context.ContainerWriteLock(Container))
                        {
                            setupDataObj.InputType = "PrirezaHeatLossDataObject";
                        }
                        Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 50, false);

                    }
                    //578463 : make into its own else-if clause
                    else if (Melmedex.IceUtils.Utilities.GetDataReferenceFromContainerByType("IcePakProject", context, containerRef) != null)
                    {
                        // Version control dialog launched for the IcePakProject data container.
                        // Get project dir and model dir from the schematic view container
                        strMessage = Message.Format("Processing input project...");
                        Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 35, false);
                        DataReference inputDataRef = Melmedex.IcePak.Core.Utilities.ProcessInputProject(context, containerRef, projectDataObj);

                        Melmedex.IcePak.Core.Utilities.RetrieveProjectData(context, inputDataRef,icepakProj);
                        Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 50, false);

                        using (context.ContainerWriteLock(Container))
                        {
                            setupDataObj.InputType = "IcePakProject";
                        }
                        // An upstream Icepak project takes precedence, so no further upstream
                        // containers are processed after it.
                        break;
                    }

                }

                string modelDir = string.Empty;

                // The model directory argument is only built when geometry was imported, and is
                // only kept when that path exists as a file; otherwise it stays empty.
                if (geometryModified)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}/model_dm", icepakProj);
                    modelDir = sb.ToString();
                    if (File.Exists(modelDir))
                    {
                        //geometry is added
                        sb.Remove(0, sb.Length);
                        // The path is wrapped in double quotes so that spaces in it do not split
                        // the command-line argument.
                        sb.AppendFormat("\"{0}\"", modelDir);
                        modelDir = sb.ToString();
                    }
                    else
                    {
                        //No geometry is added
                        modelDir= string.Empty;
                    }
                }

                projSb.Remove(0, projSb.Length);
                // The project path is quoted for the same reason and becomes the launch arguments.
                projSb.AppendFormat("\"{0}\"", icepakProj);


                // Launch icepak using the appropriate command line switches for :
                // the ice client
                // the connection identifier
                // the project file directory
                // the model data directory for geometry and mesh data if it exists

                // If reusing an existing system, retrieve it from the 3d view container. We'll need
                // it to pass the display text to Icepak.
                int origIndex = 0;
                // The setup container's position among all setup containers is used to pick the
                // solution container at the same position below, so both lists must enumerate in
                // matching order.
                foreach (DataContainerReference cRef in context.Project.GetContainersByType(Addin.ContainerInfo.SetupContainerType))
                {
                    if (cRef == Container)
                        break;
                    ++origIndex;
                }

                int iceIndex = 0;
                DataReference icepakResultRef = null;
                DataContainerReference setupContainerRef = null;

                foreach (DataContainerReference cRef in context.Project.GetContainersByType(Addin.ContainerInfo.SolutionContainerType))
                {
                    // Only the solution container whose position matches the setup container's
                    // position is examined; once it is handled the loop always stops.
                    if (iceIndex == origIndex )
                    {
                        using (context.ContainerReadLock(cRef))
                        {
                            foreach (DataReference rRef in context.Project.GetDataReferencesByType(cRef, "IcePakResults"))
                            {
                                icepakResultRef = rRef;
                                break;
                            }

                            // Only the first IcePakResults reference is kept; if the container has
                            // none, icepakResultRef stays null and is passed to GetProperty as it
                            // is.
                            setupContainerRef = (DataContainerReference)context.Project.GetProperty(icepakResultRef, "SetupContainer");
                        }

                        // A result already linked to a setup container is left alone; only an
                        // unlinked result is claimed for this setup container below.
                        if( setupContainerRef != null)
                            break;

                        // the data reference is not linked to a setup container. It is either virgin setup result container or a replicated solution container.

                        using (context.ContainerWriteLock(cRef))
                        {
                            context.Project.SetProperty(icepakResultRef, "SetupContainer", this.Container);
                        }
                        break;
                    }
                    ++iceIndex;
                }
                DataReference _3dViewRef = Melmedex.IceUtils.Utilities.GetSystemRef(context, this.Container);

                // Launch the appropriate product.
                Addin.ContainerInfo.ProcessStartInfo.Arguments = projSb.ToString();
                bool updatingDesignPoints = false;
                // The design-point update status is handed to the launcher so that it can tell an
                // update run from an interactive edit.
                if (context.Project.Status.IsUpdatingDesignPoints)
                    updatingDesignPoints = true;

                bool launched = Melmedex.IceUtils.IceLauncher.LaunchProduct(context, Addin.ContainerInfo,
                                                                 setupDataObj.ConnectionGuid,
                                                                 setupDataObj.GetDataReference(),
                                                                 icepakResultRef,
                                                                 _3dViewRef.ToString(),
                                                                 modelDir,
                                                                 updatingDesignPoints,
                                                                 Interactive,
                                                                 true //do not lock ice port on update
                                                                );
                // Check to see if the product was launched successfully. If not, log the error and return.
                if (!launched)
                {
                    strMessage = Message.Format("Failed to launch Icepak");
                    Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 100, true);
                    return;
                }
                Melmedex.IceUtils.IceConnector cc = Melmedex.IceUtils.IceLauncher.GetConnection(setupDataObj.ConnectionGuid);
                Melmedex.IceUtils.IceEventHandler eventHandler = new Melmedex.IceUtils.IceEventHandler(context, setupDataObj.GetDataReference(), icepakResultRef);
                // Messages from the running application are routed to a handler bound to this
                // setup data and its result reference.
                cc.MessageEvent += new Melmedex.IceUtils.IceConnector.ReceivedMessage(eventHandler.ProcessMessage);

                //And send the theme based on the workbench setting
                string[] param = GetWorkbenchColorSchemeParam(context, containerObj);
                string gradientParam = param[0];
                string logoColorParam = param[1];
                // Each theme message is sent only when its value was found; an empty value means
                // the project colour scheme is not in use or could not be read.
                if (!string.IsNullOrEmpty(logoColorParam))
                    Melmedex.IceUtils.IceLauncher.SendMessage(context, setupDataObj.GetDataReference(),
                                                                "WB_LOGO_COLOR", logoColorParam.ToString());
                if (!string.IsNullOrEmpty(gradientParam))
                    Melmedex.IceUtils.IceLauncher.SendMessage(context, setupDataObj.GetDataReference(),
                                                            "WB_COLOR_SCHEME", gradientParam.ToString());
                string displayText;
                using (context.ContainerReadLock(_3dViewRef.Container))
                {
                    displayText = context.Project.GetProperty(_3dViewRef, "DisplayText") as string;
                }
                 
                // Update the schematic state
                Melmedex.IceUtils.IceLauncher.SetApplicationTitle(context, setupDataObj.GetDataReference(), SystemCoordinate, displayText,Addin.IcepakApplicationName);
                // The cell states are brought in line with the result files found in the project
                // directory.
                SetIcepakSystemState(context, setupDataObj, icepakResultRef, Path.Combine(workingDir, icepakProj), geometryModified);

                strMessage = Message.Format("Done launching Icepak");
                Melmedex.IceUtils.Utilities.UpdateProgress(context, false, false, strMessage, strMessage, false, "", true, 100, true);
            }
            catch (Exception)
            {
                // Any failure during the launch is reported to the user as one readable error, and
                // the details of the original exception are not kept.
                throw new UserReadableFailureException(Message.Format("Failed to launch Icepak.")).SetMessageType(MessageType.Error);
            }
        }
        /// <summary>
        /// Returns the gradient argument first and the logo colour second; both stay empty unless
        /// the setup asks for the project colour scheme and every preference can be read.
        /// </summary>
        string[] GetWorkbenchColorSchemeParam(IFullContext context, DataObjectContainer containerObj)
        {
            string[] param = new string[2]{string.Empty,string.Empty};
            try
            {
                // Get the state of the button - whether the user wants to use the workbench color/ logo image
                bool toUseWorkbenchColor = false;
                if (containerObj.HasDataObject<SetupDataObject>("SetupDataObject"))
                {
                    using (context.ContainerReadLock(Container))
                    {
                        SetupDataObject setupDataObject = containerObj.GetDataObject<SetupDataObject>("SetupDataObject");
                        if (setupDataObject != null)
                            toUseWorkbenchColor = setupDataObject.WorkbenchColorScheme;
                    }
                }
                if(! toUseWorkbenchColor)
                    return param;

                string[] prefs = (string[])GetPreferenceValueQuery.InvokeAndWait(context, "GraphicsBackgroundStyle");
                // An empty background-style preference leaves both values empty.
                if(prefs.Length <= 0)
                    return param;
                // Any style name that is not recognised falls back to the top-bottom gradient,
                // "1".
                string style = "1";
                // gradStyle == 2 - Diagonal Gradient
                // gradStyle == 1 - Top - Bottom Gradient
                // gradStyle == 3 - Left - Right Gradient
                // gradStyle == 0 - Solid
	            if(string.Compare(prefs[0], "Top-Bottom Gradient", true) == 0)
                    style = "1";
                else if (string.Compare(prefs[0], "Left-Right Gradient", true) == 0)
                    style = "3";
                else if (string.Compare(prefs[0], "Diagonal Gradient", true) == 0)
                    style = "2";
                else if(string.Compare(prefs[0], "Solid", true) == 0)
                    style = "0";

                Color color1 = (Color)GetPreferenceValueQuery.InvokeAndWait(context, "GraphicsBackgroundColor");
                if (color1 == null)
                    return param;
                
                // Each channel is written as two digits, so red 69, green 101 and blue 155 give
                // "#45659B", and a channel below 16 is zero-padded, for example 5 gives "05".
                String rgb1 = String.Format(CultureInfo.InvariantCulture, // since '#' is used
                                                 "#{0:X2}{1:X2}{2:X2}", // hexa decimal format
                                                 color1.Red, color1.Green, color1.Blue);
                
                Color color2 = (Color)GetPreferenceValueQuery.InvokeAndWait(context, "GraphicsBackgroundColor2");
                if (color2 == null)
                    return param;
                String rgb2 = String.Format(CultureInfo.InvariantCulture, // since '#' is used
                                                 "#{0:X2}{1:X2}{2:X2}", // hexa decimal format
                                                 color2.Red, color2.Green, color2.Blue);
                
                //All the preferences are retrieved successfully. Now pass it to Icepak 
                //ResMgrOptions RESMGR Start_blue.png -gradient #45659B #3C728D 1
                StringBuilder sb = new StringBuilder();
                // The result has the form "#45659B #3C728D 1": the two colours followed by the
                // style number.
                sb.AppendFormat("{0} {1} {2}", rgb1, rgb2, style);
                

                //Get the icepak logo color prefs: hBottomColor	ColorData	HC00D000	true	false
                string[] logoColorPrefs = (string[])GetPreferenceValueQuery.InvokeAndWait(context, "GraphicsLogo");
                // With no logo preference, the gradient is dropped as well and both values stay
                // empty.
                if(logoColorPrefs.Length <= 0)
                    return param;
                param[0] = sb.ToString();
                param[1] = logoColorPrefs[0];
                
            }
            catch (Exception)
            {
                throw new UserReadableFailureException(Message.Format("Failed to launch Icepak."));
            }
            return param;
        }

        /// <summary>
        /// Sets the setup and solution cell states from the stored state and from whether a
        /// complete and most recent solver file set and load file set both exist under the given
        /// path.
        /// </summary>
        void SetIcepakSystemState(IFullContext context, SetupDataObject setupDataObj, DataReference resultDataRef, string path, bool geometryModified)
        {
            string casFileName;
            string[] dataFiles;

            Melmedex.IcePak.Core.Utilities.getLatestFileSet(path, ".cfd.cas", ".cfd.dat", out casFileName, out dataFiles);
            string loadSummaryFile;
            string[] loadFiles;

            Melmedex.IcePak.Core.Utilities.getLatestFileSet(path, ".loadsummary", ".loads", out loadSummaryFile, out loadFiles);

           
            State currentState;
            using (context.ContainerReadLock(this.Container))
            {
                currentState = setupDataObj.State;
            }
            State solutionState;
            // The solution state is read here, while a write lock on the solution container is
            // held.
            using (context.ContainerWriteLock(resultDataRef.Container))
            {
                solutionState = (State)context.Project.GetProperty(resultDataRef, "State");
            }
            ComponentState icepakSetupState = GetIcePakCellState.InvokeAndWait(context, this.Container);
            ComponentState solutionComponentState = GetIcePakCellState.InvokeAndWait(context, resultDataRef.Container);
            
            // An up-to-date setup becomes NeedsUpdate when all result files are present, and
            // NotSolved when any of them are missing.
            if(currentState == State.UpToDate)
            {
                 //Update the state of the solution container [bug : 562099 ] 
                if(!string.IsNullOrEmpty(casFileName) && dataFiles != null && dataFiles.Length>0 &&
                    !string.IsNullOrEmpty(loadSummaryFile) && loadFiles.Length > 0)
                {
                    //Update the solution state to NeedsUpdate also
                    Melmedex.IceUtils.Utilities.SetIceCellState(context, setupDataObj.GetDataReference(), State.NeedsUpdate);
                    Melmedex.IceUtils.Utilities.SignalUpdated(context, this.Container, Addin.IcepakContainerKey);
                }
                else
                {
                    //This can happen if the Melmedex.Log is deleted after last update. If the result files are not present, 
                    //then there is a deviation in the sytem state
                    Melmedex.IceUtils.Utilities.SetIceCellState(context, setupDataObj.GetDataReference(), State.NotSolved);
                    Melmedex.IceUtils.Utilities.SignalRefreshed(context, this.Container, Addin.IcepakContainerKey);
                }
            }
            //If the setup was in a non-updated state but geometry was modified, then set the bulb to NotSolved
            //Also setting the state of the solution to refreshed and notify the other components
            //This can happen when a virgin setup is modified and started , stopped , closed, without modification but with messages in the melmedex.log
            else if (currentState == State.Refreshed || currentState == State.NeedsUpdate || currentState == State.NotSolved)
            {
                // A setup that was not up to date changes state only when geometry was imported in
                // this run.
                if (geometryModified)
                {
                    Melmedex.IceUtils.Utilities.SetIceCellState(context, setupDataObj.GetDataReference(), State.NotSolved);
                    Melmedex.IceUtils.Utilities.SignalRefreshed(context, this.Container, Addin.IcepakContainerKey);
                }
            }
            else if (currentState != icepakSetupState.State)
                Melmedex.IceUtils.Utilities.SetIceCellState(context, setupDataObj.GetDataReference(), currentState);
            
            // A modified solution behind an up-to-date setup is updated only when the full set of
            // result files exists; otherwise it keeps its state.
            if (currentState == State.UpToDate && solutionState == State.Modified)
            {
                //Update the solution state to NeedsUpdate also
                if (!string.IsNullOrEmpty(casFileName) && dataFiles != null && dataFiles.Length > 0 &&
                   !string.IsNullOrEmpty(loadSummaryFile) && loadFiles.Length > 0)
                {
                    UpdateSolutionContainerCommand.InvokeAndWait(context, resultDataRef.Container, new UpdateOptions());
                    Melmedex.IceUtils.Utilities.SignalUpdated(context, resultDataRef.Container, Addin.IcepakContainerKey);
                }
            }
            else if(solutionState != solutionComponentState.State)
                Melmedex.IceUtils.Utilities.SetIceCellState(context, resultDataRef, solutionState);

        }
    }
}
