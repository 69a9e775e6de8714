/*
 * Runs a command that starts or reuses an external Forte session for either a mesh setup component
 * or an SMG component, chosen by the decimal digits of Component, and then drives that session
 * over a numeric port with text commands. Execute hands off to LaunchForte, which resolves the
 * container and its setup data reference, compares stored file timestamps to detect changed
 * inputs, launches the executable from GetForteExecutablePath when no session is serving the
 * project, and waits by polling ports and files. The chosen port, process id and timestamps are
 * kept as properties on the setup data under container write locks, so later launches can find and
 * reuse a live session. RunSimulation submits and watches a solver run through marker files, and
 * WriteSMGJournal builds the replay journal the SMG session loads. Failures inside the launch
 * stage are reported through showMessage rather than thrown.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using Melmedex.ICEngine;

namespace Melmedex.ForteAddin.Commands
{
    [Command("LaunchForteSessionFresh")]
    public partial class LaunchForteSessionFresh : ICommand
    {
        /// <summary>
        /// The container for the setup component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Launches the component.
        /// </summary>
        [Parameter]
        public int Component;

        #region MainExecuteCode

        /// <summary>
        /// Executes the script.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Passes the Component field; LaunchForte decodes the field itself, so both hold the
            // same value on this path.
            LaunchForte(context, Component);
        }

        /// <summary>
        /// Reports an error twice: as a message event published and awaited on the event manager,
        /// then, only when the UI runs interactively, as a modal box over the active window, which
        /// the code casts to FrameWindow.
        /// </summary>
        internal void showMessage(IFullContext context, String msg)
        {
            var evt = new StandardMessageEvent
            (
                Melmedex.Core.Messaging.MessageType.Error,
                "Error",
                "Forte",
                msg,
                "",
                "",
                "",
                Melmedex.Core.Messaging.MessageType.Error
             );
            // The event is published before the dialog check, so it is delivered even in
            // non-interactive sessions where no box appears.
            context.EventManager.PublishAndWait(evt);
            if (UIManager.IsRunningInteractively)
                Melmedex.UI.Toolkit.MessageBox.Show(((FrameWindow)UIManager.Instance.ActiveWindow).Window, msg, Melmedex.Core.Locale.Message.Format("ERROR"), Melmedex.UI.Toolkit.MessageBoxType.Error, Melmedex.UI.Toolkit.MessageBoxButtons.OK);
        }
        /// <summary>
        /// Launch sequence: resolves the container, checks inputs for changes, starts a session
        /// only when none is already serving the project on the stored port, then loads data,
        /// optionally runs the solver, signals the project and, for sessions it started, may save
        /// and exit. Errors before the try block, such as an empty data reference result or an
        /// unset root variable, propagate to the caller; those inside it become a message.
        /// </summary>
        public void LaunchForte(IFullContext context, int component)
        {
            DataContainerReference RequiredContainer = Container;
            bool MeshComponent = false;
            bool SolverComponent = false;
            bool launchOnly = false;
            // Decodes Component as two decimal digits: a ones digit of 1 selects the mesh setup
            // path and, with a tens digit of 1, also a solver run; otherwise a tens digit of 1
            // marks a launch-only SMG session. For example 11 gives mesh plus solver, 1 gives mesh
            // only, 10 gives SMG launch-only, 0 gives SMG with neither flag, and 21 gives mesh
            // only because 21 / 10 is 2.
            if (Component % 10 == 1)
            {
                MeshComponent = true;
                if (Component / 10 == 1)
                    SolverComponent = true;
            }
            else if(Component/10==1)
            {
                launchOnly = true;
            }

            // Mesh work uses the given container; SMG work looks up the system owning Container
            // and uses its "Mesh" component container instead, so the setup data and all locks
            // below refer to that container.
            if (MeshComponent)
                RequiredContainer = Container;
            else
            {
                var SourceSystem = Addin.GetSystemReferenceFromContainerReference(context, Container);
                RequiredContainer = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(context, SourceSystem, "Mesh");
            }

            DataReference setupRef;
            // A read lock suffices for looking up the data reference; indexing [0] takes the first
            // match and throws when the container holds none of the requested type.
            using (context.ContainerReadLock(RequiredContainer))
            {
                if (MeshComponent)
                    setupRef = context.Project.GetDataReferencesByType(RequiredContainer, "ForteSetupData")[0];
                else
                    setupRef = context.Project.GetDataReferencesByType(RequiredContainer, "ForteSMGData")[0];
            }
            // Both the addin's static selection and the ICE setup component are set to the
            // resolved container before any file checks, so they stay set even if the executable
            // check returns early.
            Addin._selectedContainer = RequiredContainer;
            ICUtility.setICESetupComponent(RequiredContainer);     //set the ICE Setup component which will be used by SolutionQuery etc. commands

            // A missing executable is reported as an event only, without the dialog showMessage
            // would add, and the command returns before any property on the setup data changes.
            string ForteExePath = GetForteExecutablePath();
            if (File.Exists(ForteExePath) == false)
            {
                String message = "File " + ForteExePath + " does not exists.";
                var evt = new StandardMessageEvent
                (
                    Melmedex.Core.Messaging.MessageType.Error,
                    "Warning",
                    RequiredContainer.Name,
                    message,
                    "",
                    "",
                    "",
                    Melmedex.Core.Messaging.MessageType.Error
                );
                context.EventManager.PublishAndWait(evt);
                return;
            }
            // The stored Portid is the port of the last session started for this setup; it is used
            // to find a live session and may be replaced below with a fresh port.
            int portId = (int)GetEntityPropertyQuery.InvokeAndWait(context, setupRef, "Portid");
            bool upStreamMeshChanged = false;

            // The mesh file path is fetched for both branches: the mesh branch compares its
            // timestamp, and the SMG branch later waits for this file to appear after a fresh
            // launch.
            string meshFilePath = ICUtility.getForteMeshFilePath();
            //Now mesh file can be either fmsh or msh
            if (MeshComponent)
            {                
                // Change detection compares the file's UTC write time, formatted by ToString in
                // the current culture, against the string stored on the setup data; any
                // difference, including a first run with no stored value, records the new string
                // and marks the upstream mesh as changed. A missing file yields a fixed
                // placeholder time rather than an exception.
                DateTime meshLastModifiedTime = File.GetLastWriteTimeUtc(meshFilePath);
                string meshLastChangeTimeString = meshLastModifiedTime.ToString();
                string prevMeshChangeTimeString = (string)GetEntityPropertyQuery.InvokeAndWait(context, setupRef, "MeshLastModifiedTime");
                if (prevMeshChangeTimeString != meshLastChangeTimeString)
                {
                    // Writing the property needs the container write lock; the previous value
                    // above was read through a query instead.
                    using (context.ContainerWriteLock(RequiredContainer))
                    {
                        context.Project.SetProperty(setupRef, "MeshLastModifiedTime", meshLastChangeTimeString);
                    }
                    upStreamMeshChanged = true;
                }
            }
            else
            {
                // The SMG branch tracks smg-input.xml the same way, under the InputTimeStamp
                // property, but does not set upStreamMeshChanged.
                string XMLFolderPath = "";
                XMLFunction.getICEXMLFolder(ref XMLFolderPath, context);
                string XMLFilePath = System.IO.Path.Combine(XMLFolderPath, "smg-input.xml");
                DateTime inputTimeStamp = File.GetLastWriteTimeUtc(XMLFilePath);
                string timeString = inputTimeStamp.ToString();
                string prevTimeinString = (string)GetEntityPropertyQuery.InvokeAndWait(context, setupRef, "InputTimeStamp");
                if(prevTimeinString!=timeString)
                {
                    using (context.ContainerWriteLock(RequiredContainer))
                    {
                        context.Project.SetProperty(setupRef, "InputTimeStamp", timeString);
                    }
                    //check if smg file exists and delete it after exiting the forte session
                    string projectPath = Addin.GetForteSetupDirPath("ice-sector.smg", context, RequiredContainer);
                    // When the input changed, an existing ice-sector.smg is removed so the session
                    // rebuilds it from the replay journal; if a session still answers on the
                    // stored port for that file, it is told to exit and given two seconds before
                    // the delete.
                    if (File.Exists(projectPath))
                    {                        
                        if (Addin.IsPortActive(portId, projectPath))
                        {
                            Addin.invokeForteCommand(portId, "exit path=\"/project\"");
                            System.Threading.Thread.Sleep(2000);
                        }
                        File.Delete(projectPath);                        
                    }
                }
            }

            // The directory of the temp setup path is checked or created before launching, so the
            // setup directory is in place for the project files used below.
            string FTRPLPath = "";
            FTRPLPath = Addin.GetForteSetupDirPath("temp", context, RequiredContainer);
            string dirPath = System.IO.Path.GetDirectoryName(FTRPLPath);
            string dirPath2;
            FileManager.CheckOrCreateWorkableDirectory(dirPath, out dirPath2);
            // Everything from here to the end is wrapped so that any exception, including one
            // rethrown after the launch cleanup, is shown through showMessage instead of reaching
            // the caller.
            try
            {
                ForteExePath.Replace("\\", "/");
                ForteExePath = String.Format("{0}", ForteExePath);

                string ftrplname = "";
                string projectfilename = "";
                string XMLFolderPath = "";
                XMLFunction.getICEXMLFolder(ref XMLFolderPath, context);

                // Mesh sessions use ForteJournalICE.ftrpl and ForteProject.ftsim; SMG sessions use
                // SMGJournalICE.ftrpl, which WriteSMGJournal writes, and ice-sector.smg.
                if (MeshComponent)
                {
                    ftrplname = "ForteJournalICE.ftrpl";
                    projectfilename = "ForteProject.ftsim";
                }                    
                else
                {
                    ftrplname = "SMGJournalICE.ftrpl";
                    projectfilename = "ice-sector.smg";
                }
                 // From here XMLFolderPath holds the full journal file path rather than the
                 // folder, and it is reused for the load_replay command in the SMG branch.
                 XMLFolderPath = System.IO.Path.Combine(XMLFolderPath, ftrplname);
                XMLFolderPath.Replace("\\", "/");
                XMLFolderPath = String.Format("{0}", XMLFolderPath);

                string projPath = "";
                projPath = Addin.GetForteSetupDirPath(projectfilename, context, RequiredContainer);
                // Both launch arguments are quoted -D definitions so a path containing spaces
                // stays a single argument.
                string ReplayArguments = string.Format("\"-DLoadReplay={0}\"", XMLFolderPath);
                string fsimArguments = string.Format("\"-DLoadProject={0}\"", projPath);

                bool startWithProject = false;
                string projectloadArgument = "";
                bool alreadyRunning = false;
                // An existing project file means the session starts from it; if the stored port is
                // active for that file, the running session is reused and nothing is launched.
                // Without a project file the session starts by replaying the journal.
                if (File.Exists(projPath))
                {
                    //Check if another same fsim file is open                                        
                    if (Addin.IsPortActive(portId, projPath))
                    {
                        alreadyRunning = true;
                    }
                    projectloadArgument = fsimArguments;
                    startWithProject = true;
                }
                else
                    projectloadArgument = ReplayArguments;
                // Launch path: a fresh port replaces the stored one, and an empty file named
                // forte-portid-<port> is created in the temporary path for the duration of the
                // launch; it is deleted after the waits below or, on an exception, before
                // rethrowing.
                if (!alreadyRunning)
                {
                    portId = Addin.GetValidPort();
                    var tempPath = Addin.GetTemporaryPath("forte-portid-" + portId.ToString());
                    using (StreamWriter file = new StreamWriter(tempPath))
                    {
                        // Do Nothing
                    }
                    // The port property name differs by mode, for example
                    // "-DFORTE_SETUP_PORT=5000" for mesh and "-DFORTE_SMG_PORT=5000" for SMG.
                    string portArguments = "";
                    if (MeshComponent)
                    {
                        portArguments = string.Format("\"-DFORTE_SETUP_PORT={0}\"", portId); ;
                    }
                    else
                        portArguments = string.Format("\"-DFORTE_SMG_PORT={0}\"", portId); ;

                    var startInfo = new System.Diagnostics.ProcessStartInfo();
                    startInfo.FileName = ForteExePath;

                    // The leading word selects the mode, so a fresh mesh replay launch gets
                    // arguments like AMG "-DLoadReplay=..." "-DFORTE_SETUP_PORT=5000".
                    string prefix = "SMG ";
                    if (MeshComponent)
                        prefix = "AMG ";

                    try
                    {
                        // Only a replay start needs inputs written first: mesh setups ask ICE to
                        // save through SendSaveCommandToICE, and SMG setups regenerate the journal
                        // that the replay loads.
                        if (startWithProject == false)
                        {
                            if (MeshComponent)
                            {
                                SendSaveCommandToICE.InvokeAndWait(context, RequiredContainer);
                            }
                            else
                            WriteSMGJournal(context);
                        }

                        startInfo.Arguments = prefix + projectloadArgument + " " + portArguments;

                        // The new port is stored before the process starts, so later launches look
                        // for the session on it.
                        using (context.ContainerWriteLock(RequiredContainer))
                        {
                            context.Project.SetProperty(setupRef, "Portid", portId);
                        }

                        // ProcessId and IsSavedProject are recorded as soon as the process starts;
                        // the using block disposes only the Process handle, not the launched
                        // program.
                        using (var process = System.Diagnostics.Process.Start(startInfo))
                        {
                            using (context.ContainerWriteLock(RequiredContainer))
                            {
                                context.Project.SetProperty(setupRef, "ProcessId", process.Id);
                                context.Project.SetProperty(setupRef, "IsSavedProject", true);
                            }

                            // On non-Unix platforms this blocks until the started process exits,
                            // before the port polling begins; on Unix the polling starts at once.
                            if (Environment.OSVersion.Platform != PlatformID.Unix)
                                process.WaitForExit();

                            // Polls once a second for up to 30 seconds until the session answers
                            // on the port; reaching the limit just continues without an error.
                            int golbalCounter = 0;
                            while (!Addin.IsPortActive(portId, "") && golbalCounter < 30)
                            {
                                System.Threading.Thread.Sleep(1000);
                                golbalCounter++;
                            }
                            golbalCounter = 0;
                            // A fresh replay start then waits up to 40 more seconds for its output
                            // file: the mesh file for SMG, the ftsim project file for mesh. Starts
                            // from an existing project skip this wait.
                            if (!startWithProject && MeshComponent == false)
                            {
                                while (!File.Exists(meshFilePath) && golbalCounter < 40)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    golbalCounter++;
                                }
                            }
                            else if(!startWithProject && MeshComponent == true)
                            { //Wait for FTSIM file to be created.
                                while (!File.Exists(projPath) && golbalCounter < 40)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    golbalCounter++;
                                }
                            }

                            File.Delete(tempPath);

                        }
                    }
                    catch (Exception e)
                    {
                        // The marker file is removed before rethrowing; the outer catch then turns
                        // the exception into a message.
                        File.Delete(tempPath);
                        throw;

                    }
                }
                // Only the mesh branch sets upStreamMeshChanged, so projectLoaded can be true only
                // for a mesh setup whose mesh changed and whose session was reused or opened from
                // an existing project.
                bool projectLoaded = false;
                if (upStreamMeshChanged == true)
                {
                    if (alreadyRunning == true || startWithProject == true)
                        projectLoaded = true;                    
                }
                bool runSimulationFailed = false;                

                if(MeshComponent)
                {                    
                    // The load command depends on the file extension: a .msh file uses load_fluent
                    // with metre units, anything else uses load_fmsh; either is sent only when
                    // projectLoaded is true.
                    string loadMeshCommand = "load_fmsh path=\"/project/geometry\" file=\""+ meshFilePath + "\" isAMG=\"false\" overwrite=\"true\"";
                    if (meshFilePath.EndsWith(".msh"))
                    {
                        loadMeshCommand = "load_fluent file=\""+ meshFilePath + "\" path=\"/project/geometry\" invert_normals=\"false\" overwrite=\"true\" units=\"m\"";
                    }
                    if (projectLoaded)
                    {
                        Addin.invokeForteCommand(portId, loadMeshCommand);
                    }

                    // RunSimulation blocks until the run leaves its RUNNING state and returns true
                    // when a COMPLETE or STOPPED marker exists.
                    if (SolverComponent)       //launch and solver required. Run simulation
                    {
                        runSimulationFailed = RunSimulation(context, setupRef, RequiredContainer, portId, upStreamMeshChanged);                        
                    }
                }
                else
                {
                    if (projectLoaded)
                    {
                        if(alreadyRunning == true)
                        {
                            WriteSMGJournal(context);
                        }
                        string loadrep1 = "load_replay file=\"" + XMLFolderPath + "\" path=\"/project\"";
                        Addin.invokeForteCommand(portId, loadrep1);
                        System.Threading.Thread.Sleep(5000);
                    }                    

                    int x = 0;

                    // Waits up to 600 seconds, polling once a second, for the session to answer on
                    // the port, ending as soon as the port is active.
                    while (!Addin.IsPortActive(portId, "") && (x < 600))
                    {
                        System.Threading.Thread.Sleep(1000);
                        x++;
                    }                
                }

                // SignalRefreshed always runs; SignalOutputsGenerated runs for every SMG launch
                // and for a mesh launch only when RunSimulation returned true, so a mesh-only
                // launch or a run without a COMPLETE or STOPPED marker publishes no outputs.
                using (context.ContainerWriteLock(RequiredContainer))
                {
                    context.Project.SignalRefreshed(RequiredContainer);
                    if(!MeshComponent || runSimulationFailed)
                    context.Project.SignalOutputsGenerated(RequiredContainer);
                }
                // A session this command started in solver or launch-only mode is saved and closed
                // afterwards; reused sessions and sessions with neither flag stay open.
                if (!alreadyRunning)
                {
                    if (SolverComponent || launchOnly)
                    {
                        Addin.invokeForteCommand(portId, "save path=\"/project\"");
                        Addin.invokeForteCommand(portId, "exit path=\"/project\"");
                    }
                }               
            }
            catch (Exception e)
            {
                // The text is prefixed with "Forte: " and the exception is not rethrown, so the
                // command completes normally after reporting.
                showMessage(context, "Forte: " + e.Message);
            }

        }


        /// <summary>
        /// Builds the launcher path under the directory in the AWP_ROOT182 environment variable:
        /// reaction/forte.linuxx8664/bin/forte.sh on Unix, otherwise
        /// reaction/forte.win64/bin/run_forte.bat. An unset variable makes the first Path.Combine
        /// throw ArgumentNullException, which LaunchForte does not catch because the call comes
        /// before its try.
        /// </summary>
        private string GetForteExecutablePath()
        {
            string ForteTemp = System.Environment.GetEnvironmentVariable("AWP_ROOT182");
            ForteTemp = System.IO.Path.Combine(ForteTemp, "reaction");
            if (System.Environment.OSVersion.Platform == PlatformID.Unix)
                ForteTemp = System.IO.Path.Combine(ForteTemp, "forte.linuxx8664");
            else
                ForteTemp = System.IO.Path.Combine(ForteTemp, "forte.win64");
            ForteTemp = System.IO.Path.Combine(ForteTemp, "bin");
            if (System.Environment.OSVersion.Platform == PlatformID.Unix)
                ForteTemp = System.IO.Path.Combine(ForteTemp, "forte.sh");
            else
                ForteTemp = System.IO.Path.Combine(ForteTemp, "run_forte.bat");
            return ForteTemp;
        }

        /// <summary>
        /// Decides from marker files in ForteProject.analysis/Nominal whether to submit a run: an
        /// existing COMPLETE or STOPPED marker skips submission unless the upstream mesh changed,
        /// and a RUNNING marker also skips it so the existing run is only watched.
        /// </summary>
        private bool RunSimulation(IFullContext context, DataReference setupRef, DataContainerReference RequiredContainer, int PortId, bool upStreamMeshChanged)
        {
            //check if simulation is already running and Nominal folder exists. 
            //If it exists then byass portion involved in running simulation. Just check if run is compete.         
            string projectPath = "";
            projectPath = Addin.GetForteSetupDirPath("ForteProject.ftsim", context, RequiredContainer);
            string solutionPath = "";
            solutionPath = Addin.GetForteSetupDirPath("ForteProject.analysis", context, RequiredContainer);
            solutionPath = Path.Combine(solutionPath, "Nominal");
            string RUNNING_doc = Path.Combine(solutionPath, "RUNNING");
            string COMPLETE_doc = Path.Combine(solutionPath, "COMPLETE");
            string STOPPED_doc = Path.Combine(solutionPath, "STOPPED");
            string FAILED_doc = Path.Combine(solutionPath, "FAILED");
            string ERROR_doc = Path.Combine(solutionPath, "ERROR");
            bool runSimulation = true;
            if (File.Exists(COMPLETE_doc) || File.Exists(STOPPED_doc))
            {
                if (upStreamMeshChanged == false)
                        runSimulation = false;
            }
            // Submission saves the project, sends prepare_run and then submit_run for the Nominal
            // run with the stored ForteMPIargs, and gives the solver five seconds to create its
            // RUNNING marker before polling.
            if (runSimulation && !File.Exists(RUNNING_doc))
            {
                Addin.invokeForteCommand(PortId, "save path=\"/project\"");
                string mpiArguments = (string)GetEntityPropertyQuery.InvokeAndWait(context, setupRef, "ForteMPIargs");
                String prepareRun = "prepare_run file=\"" + projectPath + "\" mpi_args=\"" + mpiArguments + "\" run=\"Nominal\" path=\"/project/run_simulation\"";
                Addin.invokeForteCommand(PortId, prepareRun);
                String runSimulation1 = "submit_run file=\"" + projectPath + "\" mpi_args=\"" + mpiArguments + "\" run=\"Nominal\" path=\"/project/run_simulation\"";
                Addin.invokeForteCommand(PortId, runSimulation1);
                //Instead of waiting for 20 seconds, wait for 5 seconds and then check if simulation is really started or not. Sometimes 20 secondsaar just wasted
                System.Threading.Thread.Sleep(5000);
            }
            // There is no timeout: the loop polls each second while RUNNING exists and stops on
            // any terminal marker; if RUNNING never appears the loop is skipped entirely.
            while (File.Exists(RUNNING_doc))
            {               
                System.Threading.Thread.Sleep(1000);
                if (File.Exists(COMPLETE_doc) || File.Exists(STOPPED_doc) || File.Exists(FAILED_doc) || File.Exists(ERROR_doc))
                    break;
            }            
            // Success means COMPLETE or STOPPED exists; FAILED, ERROR or no marker at all shows
            // the failure message and returns false.
            if (File.Exists(COMPLETE_doc) || File.Exists(STOPPED_doc))
                return true;
            string errormsg = "Forte: Run simulation failed.";
            showMessage(context, errormsg);
            return false;
        }

        #endregion //MainExecuteCode
         /// <summary>
         /// Writes the SMG replay journal SMGJournalICE.ftrpl into the ICE XML folder, overwriting
         /// any previous one: profile setup, engine geometry from smg-input.xml, c0 to c4 possibly
         /// overridden by smg.txt, i and k values from the XML, then save_as and generate_mesh. The
         /// writer opens before the try, so a missing smg.txt still disposes it in finally after it
         /// was created empty.
         /// </summary>
         public void WriteSMGJournal(IFullContext context)
        {
            string xmlFolderPath = "";
            string newJournalFilePath = "";
            string smgInputFilePath = "";
            XMLFunction.getICEXMLFolder(ref xmlFolderPath, context);
            newJournalFilePath = Path.Combine(xmlFolderPath, "SMGJournalICE.ftrpl");
            smgInputFilePath = Path.Combine(xmlFolderPath, "smg.txt");

            StreamWriter writer = new StreamWriter(newJournalFilePath);
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(smgInputFilePath);
                string bowlprofile = "bowl_profile";
                // The bowl profile gets distance units in metres and its table from
                // bowl_profile.csv in the same folder, read as comma-separated with no header.
                writer.WriteLine("add_profile id=\"{0}\" path=\"/project/profiles\"", bowlprofile);
                writer.WriteLine("set_attribute attribute=\"type\" parameter=\"profile_xunits\" path=\"/project/profiles/profile:{0}\" value=\"Distance\"", bowlprofile);
                writer.WriteLine("set_attribute attribute=\"type\" parameter=\"profile_yunits\" path=\"/project/profiles/profile:{0}\" value=\"Distance\"", bowlprofile);
                writer.WriteLine("set parameter=\"profile_yunits\" path=\"/project/profiles/profile:{0}\" value=\"m\"", bowlprofile);
                writer.WriteLine("set parameter=\"profile_xunits\" path=\"/project/profiles/profile:{0}\" value=\"m\"", bowlprofile);
                string smgCSVPath = String.Format("{0}.csv", bowlprofile);
                smgCSVPath = Path.Combine(xmlFolderPath, smgCSVPath);
                writer.WriteLine("import_csv delim=\"COMMA\" file=\"{1}\" has_header=\"false\" parameter=\"profile_table\" path=\"/project/profiles/profile:{0}\" skip=\"0\"", bowlprofile, smgCSVPath);
                //Write SMG input parameters
                string filepath = System.IO.Path.Combine(xmlFolderPath, "smg-input.xml");
                XElement root = XElement.Load(filepath);
                foreach (XElement element in root.Elements())
                {
                    if (element.Name.LocalName == "topology")
                        break;
                }
                writer.WriteLine("set parameter=\"bowl_profile\" path=\"/project/smg_engine\" value=\"{0}\"", bowlprofile);
                writer.WriteLine("set parameter=\"sector_spec\" path=\"/project/smg_engine\" value=\"Angle\"");               

                string sParametervalue = "";

                // Each geometry value is copied as the string GetParameterValueFromName returns
                // for that name, with the units written into the command; the journal treats the
                // XML values as centimetres.
                string sectorAngle = XMLFunction.GetParameterValueFromName("sector", root);
                writer.WriteLine("set parameter=\"sector_angle\" path=\"/project/smg_engine\" units=\"degrees\" value=\"{0}\"", sectorAngle);
                //bore, stroke, squish, ring crevice width, crevice_height
                sParametervalue = XMLFunction.GetParameterValueFromName("bore", root);
                writer.WriteLine("set parameter=\"mesh_bore\" path=\"/project/smg_engine\" units=\"cm\" value=\"{0}\"", sParametervalue);
                sParametervalue = XMLFunction.GetParameterValueFromName("stroke", root);
                writer.WriteLine("set parameter=\"mesh_stroke\" path=\"/project/smg_engine\" units=\"cm\" value=\"{0}\"", sParametervalue);
                sParametervalue = XMLFunction.GetParameterValueFromName("squish", root);
                writer.WriteLine("set parameter=\"mesh_squish\" path=\"/project/smg_engine\" units=\"cm\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("ring crevice width", root);
                writer.WriteLine("set parameter=\"ring_crevice_width\" path=\"/project/smg_engine\" units=\"cm\" value=\"{0}\"", sParametervalue);
                sParametervalue = XMLFunction.GetParameterValueFromName("ring crevice height", root);
                writer.WriteLine("set parameter=\"ring_crevice_height\" path=\"/project/smg_engine\" units=\"cm\" value=\"{0}\"", sParametervalue);
                // Assume units in cm for XML
                // Assume length units, M in CSV File
                // Assume first column= x, Second Column=y        		    
                //Find c variables      	    
                string datastr;
                sParametervalue = XMLFunction.GetParameterValueFromName("c0", root);

                string[] FirstValue;
                char[] separator = { ',' };
                // smg.txt is read one line per coefficient in fixed order: line n must look like
                // Cn,value to replace the XML value of c(n-1). For example a first line C1,0.25
                // sets c0 to 0.25, while a line starting otherwise keeps the XML value. A file
                // with fewer than five lines makes ReadLine return null and Split throw.
                datastr = reader.ReadLine();
                FirstValue = datastr.Split(separator);
                if ((FirstValue.Length >= 2) && (FirstValue[0] == "C1"))
                {
                    sParametervalue = FirstValue[1];
                }
                writer.WriteLine("set parameter=\"c0\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("c1", root);
                datastr = reader.ReadLine();
                FirstValue = datastr.Split(separator);
                if ((FirstValue.Length >= 2) && (FirstValue[0] == "C2"))
                {
                    sParametervalue = FirstValue[1];
                }
                writer.WriteLine("set parameter=\"c1\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("c2", root);
                datastr = reader.ReadLine();
                FirstValue = datastr.Split(separator);
                if ((FirstValue.Length >= 2) && (FirstValue[0] == "C3"))
                {
                    sParametervalue = FirstValue[1];
                }
                writer.WriteLine("set parameter=\"c2\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("c3", root);
                datastr = reader.ReadLine();
                FirstValue = datastr.Split(separator);
                if ((FirstValue.Length >= 2) && (FirstValue[0] == "C4"))
                {
                    sParametervalue = FirstValue[1];
                }
                writer.WriteLine("set parameter=\"c3\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                //Set c4
                sParametervalue = XMLFunction.GetParameterValueFromName("c4", root);
                datastr = reader.ReadLine();
                FirstValue = datastr.Split(separator);
                if ((FirstValue.Length >= 2) && (FirstValue[0] == "C5"))
                {
                    sParametervalue = FirstValue[1];
                }
                writer.WriteLine("set parameter=\"c4\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                //set j1 variable
                double engineBore = ICUtility.ConvertToDblICE(sectorAngle);
                // j1 is the sector value converted by ConvertToDblICE, halved and truncated by the
                // int cast, so a sector of 45 writes 22.
                int value1 = (int)(engineBore / 2);
                writer.WriteLine("set parameter=\"j1\" path=\"/project/smg_input\" value=\"{0}\"", value1.ToString());

                //Set i,k variables
                sParametervalue = XMLFunction.GetParameterValueFromName("i1", root);
                // i1 to i4 and k1 to k5 are passed through from the XML unchanged.
                writer.WriteLine("set parameter=\"i1\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("i2", root);
                writer.WriteLine("set parameter=\"i2\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("i3", root);
                writer.WriteLine("set parameter=\"i3\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("i4", root);
                writer.WriteLine("set parameter=\"i4\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("k1", root);
                writer.WriteLine("set parameter=\"k1\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("k2", root);
                writer.WriteLine("set parameter=\"k2\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("k3", root);
                writer.WriteLine("set parameter=\"k3\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("k4", root);
                writer.WriteLine("set parameter=\"k4\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                sParametervalue = XMLFunction.GetParameterValueFromName("k5", root);
                writer.WriteLine("set parameter=\"k5\" path=\"/project/smg_input\" value=\"{0}\"", sParametervalue);

                // The save_as target comes from GetForteSetupDirPath called with null context and
                // container, under the same ice-sector.smg name that LaunchForte checks and
                // deletes.
                string SMGprojectPath = Addin.GetForteSetupDirPath("ice-sector.smg", null, null);
                writer.WriteLine("save_as file=\"{0}\" path=\"/project\"", SMGprojectPath);
                writer.WriteLine("generate_mesh path=\"/project/geometry\"");
            }
            finally
            {
                // Both streams are closed here even when writing fails partway, which leaves a
                // partial journal on disk.
                writer.Dispose();
                if (reader != null)
                    reader.Dispose();
            }
        }
    } // partial class LaunchForteSessionFresh : ICommand
} //namespace Melmedex.ForteAddin.Commands
