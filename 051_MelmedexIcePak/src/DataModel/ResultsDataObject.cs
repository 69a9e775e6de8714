/*
 * Represents the IcePak results cell and connects it to the solver-task framework.
 * CreateTaskDefinition lists the files a run copies in and brings back. GetCommandLineArgs builds
 * the solver command line from launcher.txt and, in parallel mode, a process count, and
 * AddAdditionalSecInputs passes the job name on. After a run is reconnected, OnTaskReconnect scans
 * the working directory for the newest case, data, load and completion files and records them as
 * file references on the results object. It then marks the cell up to date when results exist and
 * sends the setup a LOAD_SOLUTION message. The SolutionID, RestartID and RestartType values decide
 * which file names appear in the run's file lists.
 */
namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
    using Melmedex.Addins.Infrastructure.Solving.Sec;
    using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
    using Melmedex.Addins.Infrastructure.Solving.Updating;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
    using Melmedex.ProjectSchematic;
    using Melmedex.JobManager;
    using Melmedex.JobManager.Data;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using System.IO;
    using System.Text;

    using Melmedex.Addins.Infrastructure.Solving.Xml;
    using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;

    using Melmedex.IceUtils;

    /// <summary>
    /// Defines the <see cref="ResultsDataObject"/> type.
    /// </summary>
    [DataEntity("IcePakResults", Exposure = ExposureLevel.Element)]
    [DataEntityMethod("AcquireDataConnection", typeof(Melmedex.IcePak.Commands.AcquireIcePakResultsConnectionCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(Melmedex.IcePak.Commands.ReleaseIcePakResultsConnectionCommand))]
    [DataEntityMethod("RetrieveData", typeof(Melmedex.IcePak.Commands.RetrieveIcePakResultsCommand))]
    internal class ResultsDataObject : 
        DataObject,
        ISolvableDataObject,
        IDataModelObject,
        ISolverErrorProvider, 
        ICanStartSolverRsmTask, 
        ICustomizeSecInput,
        ICanStartSolverBackgroundTask,
        ICanStartSolverTask
    {
        /// <summary>
        /// Defines the state of this cell.
        /// </summary>
        [Spec(Usage = SpecUsage.ReadOnly, Exposure = ExposureLevel.Element, IsPersistent = true, Default = State.NeedsUpdate)]
        public State State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        /// <summary>
        /// Backing field for the state.
        /// </summary>
        private State _state;

        /// <summary>
        /// Name of the solution
        /// </summary>
        [Spec(Label = "SolutionID", Usage = SpecUsage.Input)]
        public string SolutionID;

        /// <summary>
        /// Base name of the restart files. CreateTaskDefinition combines it with RestartType to
        /// choose the .nc.cas/.fdat or .dat restart inputs.
        /// </summary>
        [Spec(Label = "RestartID", Usage = SpecUsage.Input)]
        public string RestartID;

        /// <summary>
        /// Chooses the restart input set in CreateTaskDefinition: "fulldata" or "interdata", or
        /// null/empty for a fresh run from SolutionID.cas. Any other non-empty value adds no case
        /// or restart file at all.
        /// </summary>
        [Spec(Label = "RestartType", Usage = SpecUsage.Input)]
        public string RestartType;

        /// <summary>
        /// Reference to the setup cell's container. OnTaskReconnect reads it to reach the
        /// SetupDataObject and the IcePakProject object.
        /// </summary>
        [Spec(Label= "Setup", Usage = SpecUsage.Parameter)]
        public DataContainerReference SetupContainer;

        /// <summary>
        /// OnTaskReconnect sets this from the newest .cfd.cas in the working directory, or sets it
        /// to null when none is found.
        /// </summary>
        [Spec(Label = "CaseFile", Usage = SpecUsage.Parameter)]
        public DataReference CaseFile;

        /// <summary>
        /// OnTaskReconnect sets this from the first file getLatestFileSet returns for .cfd.dat, or
        /// sets it to null when that set is empty or null.
        /// </summary>
        [Spec(Label = "DataFile", Usage = SpecUsage.Parameter)]
        public DataReference DataFile;

        /// <summary>
        /// OnTaskReconnect sets this from the .loads files found next to the newest .loadsummary,
        /// or sets it to null when there are none.
        /// </summary>
        [Spec(Label = "LoadFiles", Usage = SpecUsage.Parameter)]
        public DataReferenceSet LoadFiles;

        /// <summary>
        /// OnTaskReconnect sets this from the newest .loadsummary file, or sets it to null when
        /// none exists.
        /// </summary>
        [Spec(Label = "SummaryFile", Usage = SpecUsage.Parameter)]
        public DataReference SummaryFile;

        /// <summary>
        /// Not persistent, so its value is not kept when the project is saved and reloaded.
        /// </summary>
        [Spec(Label = "ResultSummary", Exposure = ExposureLevel.Element, Usage = SpecUsage.ReadOnly, IsPersistent = false)]
        public DataReferenceSet ResultSummary;

        /// <summary>
        /// Sent to the SEC input as IcepakJobName. GetCommandLineArgs also uses it as the folder
        /// that holds launcher.txt.
        /// </summary>
        [Spec(Label = "Job Name", Default = "file")]
        public string JobName
        {
            get
            {
                return this.jobName;
            }
            set
            {
                this.jobName = value;
            }
        }
        private string jobName;

        /// <summary>
        /// Called when the object is created.
        /// </summary>
        public ResultsDataObject(String name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Get launch info to start Solver process.
        /// </summary>
        /// <returns>Command line arguments.</returns>
        public virtual String GetCommandLineArgs(bool argsAreForRsm, bool isUadpViaRsm)
        {
            string cl;
            // Only the first line of <JobName>/launcher.txt is used as the base command line. A
            // relative JobName resolves against the current directory, and a missing file or
            // folder makes File.OpenText throw.
            using (StreamReader sr = File.OpenText(Path.Combine(jobName, "launcher.txt")))
            {
                cl = sr.ReadLine();
            }
            // If launcher.txt is empty, ReadLine returns null and the builder starts empty, so the
            // result is either just the process flag or an empty string.
            StringBuilder argBuilder = new StringBuilder(cl);

            // The process flag is added only when the IcePak container's execution mode is
            // parallel; in serial mode the launcher line is returned as it is.
            var isParallelExecutionMode = Melmedex.Addins.Infrastructure.Solving.Utilities.UpdateUtilities.IsExecutionModeParallel(Container.ContainerReference, Melmedex.IcePak.Core.Addin.IcepakContainerKey);

            if (isParallelExecutionMode)
            {
                var setupContainerObject = (DataObjectContainer)Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerObject(Container.ContainerReference, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
                var simulationSettings = Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(
                            (IQueryContext)Melmedex.Core.Commands.CurrentContext.AsCommandContext,
                            setupContainerObject);

                // The process count comes from the setup container's component solve settings. For
                // example, 4 processes with launcher line "solve job" give "solve job -t4".
                argBuilder.AppendFormat(" -t{0}", simulationSettings.NumberOfProcesses);

            }

            // Formatting with "{0}" under the invariant culture copies the built string unchanged.
            String more_args = string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                         "{0}",
                        argBuilder.ToString());

            // Leading spaces are removed, so an empty launcher line with 4 processes yields "-t4"
            // rather than " -t4".
            return more_args.TrimStart(' ');
        }

        public void OnSuccessfulUpdate(SolverTask task, CommandCancellationStatus interruptStatus)
        {

        }

        public void OnTaskAbandoned(IFullContext context, SolverTask task)
        {
            throw new NotImplementedException();
        }

        public void OnTaskAborted(IProtectedContext context, SolverTask task, Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory activeWorkingDirectory)
        {
            throw new NotImplementedException();
        }

        public void OnTaskInterrupted(IProtectedContext context, SolverTask task, Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory activeWorkingDirectory)
        {
            // Interruption is passed to the task's InterruptSec, together with the active working
            // directory.
            task.InterruptSec(activeWorkingDirectory);
        }

        public void OnTaskProgress(EventArgs eventArgs, SolverTask task)
        {
            if (task.RunMode == JobRunMode.BackgroundUpdate)
            {
                string statusFile;
                statusFile = Path.Combine(task.WorkingDirectory, SolutionID + ".res");
            }
        }

        /// <summary>
        /// Pulls a finished run's output files from the task's working directory into the project.
        /// It updates the results references and state, signals the container and asks the setup to
        /// load the solution. The return value reports a successful reconnect.
        /// </summary>
        public ReconnectResults OnTaskReconnect(SolverTask task, CommandCancellationStatus interruptStatus)
        {
            try
            {
                IProtectedContext context = CurrentContext.AsCommandContext;
                ResultsDataObject ObjSelected = null;
                DataContainerReference ObjectRefSelected;
                // The results object is looked up by the fixed name IcePakResults in this cell's
                // container rather than taken from this. Its SetupContainer then leads to the
                // setup cell.
                DataObjectContainer container = (DataObjectContainer)Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.GetContainerObject(base.Container.ContainerReference, Melmedex.IcePak.Core.Addin.IcepakContainerKey);

                ObjSelected = container.GetDataObject<ResultsDataObject>("IcePakResults");
                ObjectRefSelected = ObjSelected.SetupContainer;

                DataObjectContainer setupContainerObject = (DataObjectContainer)CurrentContext.AsCommandContext.Project.GetContainerObject(ObjectRefSelected, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
                SetupDataObject setupDataObject = setupContainerObject.GetDataObject<SetupDataObject>("SetupDataObject");

                string workingDir;
                workingDir = task.WorkingDirectory;

                var icepakProject = default(IcePakProjectDataObject);
                var icepakProjectFileName = string.Empty;
                // The IcePakProject object is read while a read lock is held on the setup
                // container.
                using (CurrentContext.AsCommandContext.ContainerReadLock(ObjectRefSelected))
                {
                    icepakProject = setupContainerObject.GetDataObject<IcePakProjectDataObject>("IcePakProject");
                    icepakProjectFileName = icepakProject.Project;
                }

                System.Text.StringBuilder sb;
                sb = new System.Text.StringBuilder();
                // The working directory with a trailing separator serves as the prefix for each
                // scan; for example "C:\run" becomes "C:\run\" on Windows.
                sb.AppendFormat("{0}{1}", workingDir, System.IO.Path.DirectorySeparatorChar);

                string outFile;
                string[] inputFiles;

                // Returns the newest .cfd.cas as outFile and the related .cfd.dat files. The same
                // folder is then scanned for load results and for the .uns_done completion marker,
                // which has no second extension.
                Melmedex.IcePak.Core.Utilities.getLatestFileSet(sb.ToString(), ".cfd.cas", ".cfd.dat", out outFile, out inputFiles);

                string loadSummaryFile;
                string[] loadFiles;
                Melmedex.IcePak.Core.Utilities.getLatestFileSet(sb.ToString(), ".loadsummary", ".loads", out loadSummaryFile, out loadFiles);

                string solutionFinishFile;
                string[] solutionFinishFiles;
                Melmedex.IcePak.Core.Utilities.getLatestFileSet(sb.ToString(), ".uns_done", null, out solutionFinishFile, out solutionFinishFiles);

                bool inputFilesSet = false;

                DataReference ObjCase = null;
                DataReference ObjData = null;
                DataReference ObjSummary = null;
                DataReferenceSet ObjLoads = null;
                DataReference ObjCaseOld = null;
                DataReference ObjDataOld = null;
                DataReferenceSet ObjLoadsOld = null;
                DataReference ObjSummaryOld = null;

                // The current references are read under a read lock and passed to SetFile/SetFiles
                // alongside each newly found file.
                using (context.ContainerReadLock(base.Container.ContainerReference))
                {
                    ObjCaseOld = (DataReference)context.Project.GetProperty(ObjSelected.GetDataReference(), "CaseFile");
                    ObjDataOld = (DataReference)context.Project.GetProperty(ObjSelected.GetDataReference(), "DataFile");
                    ObjLoadsOld = (DataReferenceSet)context.Project.GetProperty(ObjSelected.GetDataReference(), "LoadFiles");
                    ObjSummaryOld = (DataReference)context.Project.GetProperty(ObjSelected.GetDataReference(), "SummaryFile");
                }

                // File types are looked up by name so that each registered file carries the right
                // type.
                DataReference caseFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultCaseType");
                DataReference dataFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultDataType");
                DataReference loadSummaryFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultLoadSummaryType");
                DataReference loadFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultLoadType");

                if (!string.IsNullOrEmpty(outFile))
                {
                    ObjCase = Melmedex.IceUtils.Utilities.SetFile((IFullContext)context, outFile, caseFileType, ObjCaseOld);
                }

                // Only data files or load files set bResultExists. A case file on its own does not
                // count as a result.
                bool bResultExists = false;

                if (inputFiles != null)
                {
                    if (inputFiles.Length > 0)
                    {
                        bResultExists = true;

                        ObjData = Melmedex.IceUtils.Utilities.SetFile((IFullContext)context, inputFiles[0], dataFileType, ObjDataOld);
                    }
                }

                if (!string.IsNullOrEmpty(loadSummaryFile))
                    ObjSummary = Melmedex.IceUtils.Utilities.SetFile((IFullContext)context, loadSummaryFile, loadSummaryFileType, ObjSummaryOld);

                if (loadFiles != null)
                {
                    if (loadFiles.Length > 0)
                    {
                        bResultExists = true;
                        ObjLoads = Melmedex.IceUtils.Utilities.SetFiles((IFullContext)context, loadFiles, loadFileType, ObjLoadsOld);
                    }
                }

                // All four references are overwritten. Any kind of file not found in this scan
                // becomes null, even if an earlier run had set it.
                ObjSelected.CaseFile = ObjCase;
                ObjSelected.DataFile = ObjData;
                ObjSelected.LoadFiles = ObjLoads;
                ObjSelected.SummaryFile = ObjSummary;

                // The cell is marked UpToDate when data or load files exist or the .uns_done
                // marker exists; otherwise its state is left unchanged. File.Exists returns false
                // for a null path, so a missing marker only skips this check.
                if (bResultExists || File.Exists(solutionFinishFile))
                {
                    Melmedex.IceUtils.Utilities.SetIceCellState((IFullContext)context, ObjSelected.GetDataReference(), State.UpToDate);
                }
                // The update is signalled under a read lock on this cell's container. The null
                // check guards only this signal, since the container was already used earlier.
                using (context.ContainerReadLock(base.Container.ContainerReference))
                {
                    if (container != null)
                    {
                        container.SignalUpdated();
                    }
                }

                // The setup is asked to load the solution only after the references and the state
                // are in place.
                IceLauncher.SendMessage((IFullContext)context, setupDataObject.GetDataReference(), "LOAD_SOLUTION", "");

                ReconnectResults reconnectResult = new ReconnectResults(true);
                return reconnectResult;
            }
            catch (Exception except)
            {
                // Any failure is rethrown as a plain Exception with the same message and the
                // original as inner exception, so callers no longer see the specific exception
                // type.
                throw new Exception(except.Message, except);
            }
        }

        public void ThrowApplicationBusyException()
        {
            throw new NotImplementedException();
        }

        public void ThrowCannotReconnectException()
        {
            throw new NotImplementedException();
        }

        #region ISolverErrorProvider Members

        public bool ShouldIgnoreNonzeroExitCode(Melmedex.Addins.Infrastructure.Solving.Interfaces.SolverErrorProviderShouldIgnoreData data)
        {
            throw new NotImplementedException();
        }

        public void ThrowDescriptiveErrorForExitCode(int exitCode)
        {
            throw new NotImplementedException();
        }

        public void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory activeWorkingDirectory)
        {
            
        }

        public bool AutoGetComponentSolveSettingsFromTaskContainer(SolverTask task, SolverTaskStartTag startTag)
        {
            return true;
        }

        public void BeforeStartSolverTask(SolverTask task, SolverTaskStartTag startTag)
        {
            // Prior to starting the next run, wait to ensure exclusive access for solution
            // and force release of any running consumers of data files.
            Melmedex.Core.Events.RequestAcleReleaseEvent evt =
                    new Melmedex.Core.Events.RequestAcleReleaseEvent("IcePak");

            // Send event
            Melmedex.Core.Events.EventManager.FrameworkInstance.PublishAndWait(evt);
        }

        /// <summary>
        /// Builds the file manifest for one solver run: the inputs copied into the sandbox, and the
        /// outputs brought back or polled while the run goes on. Names are built from SolutionID
        /// and RestartID.
        /// </summary>
        public TaskDefinitionBase CreateTaskDefinition(
                SolverTask task,
                SolverTaskStartTag startTag,
                Melmedex.Addins.Infrastructure.Solving.Sandboxing.SandboxMode sandboxModeToBeUsed)
        {
            List<TaskFileInfo> inputFileInfos = new List<TaskFileInfo>();
            // With SolutionID "sol" and RestartID "r1", "fulldata" lists sol_fullrestart.cas,
            // r1.nc.cas and r1.fdat. "interdata" lists sol.cas and r1.dat.
            if (!string.IsNullOrEmpty(RestartType))
            {
                if (RestartType == "fulldata")
                {
                    inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + "_fullrestart.cas"));
                    inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, RestartID + ".nc.cas"));
                    inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, RestartID + ".fdat"));
                }
                else if (RestartType == "interdata")
                {
                    inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".cas"));
                    inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, RestartID + ".dat"));
                }
            }
            else
            {
                inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".cas"));
            }

            // These inputs are listed for every run, whatever the restart type; wildcard entries
            // such as *.cond can match several files.
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".uns_in"));
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".udf.c"));
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".joule_mat.dat"));
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, "board_config.dat"));
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, "blower_data.in"));
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, "*.cond"));
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, "launcher.txt"));
            inputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".pmon"));


            List<TaskFileInfo> exclusionFileInfos = new List<TaskFileInfo>();
            ExclusionTaskFileInfo tmpExclusionInfo = TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*grid*");
            exclusionFileInfos.Add(tmpExclusionInfo);

            tmpExclusionInfo = TaskInfoFactory.CreateExclusionTaskFileInfo(task, SolutionID + "*.out");
            exclusionFileInfos.Add(tmpExclusionInfo);
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "hosts.txt"));
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*model*"));
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*problem*"));
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*.fmap"));
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*job*"));
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*.diag*"));
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*.bat*"));
            exclusionFileInfos.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, "*timestamp*"));

            // Final outputs, including the .cfd.cas/.cfd.dat pair and the .uns_done marker that
            // OnTaskReconnect later looks for.
            List<TaskFileInfo> outputFileInfos = new List<TaskFileInfo>();
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + "*.resd"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".fdat"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".nc.cas"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".uns_done"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".cfd.cas"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".cfd.dat"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".res"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".nodemap"));
            outputFileInfos.Add(TaskInfoFactory.CreateTaskFileInfo(task, SolutionID + ".dat"));

            // Settings come from this cell's container, unlike GetCommandLineArgs, which reads
            // them from the IcePak container found through the project.
            var simulationSettings = Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(
                            Melmedex.Core.Commands.CurrentContext.AsQueryContext,
                            Container);

            // When polling is on, progress files are appended at each interval. For example, a
            // PollingInterval of 2.5 s converts to 2.5, and the int cast truncates it to 2
            // seconds.
            if (simulationSettings.EnablePolling)
            {
                var pollingInfo = new InquireFileInfo(
                    "Progress",
                    (int)(simulationSettings.PollingInterval.GetConvertedValue("s")));
                outputFileInfos.Add(TaskInfoFactory.CreateAppendedTaskFileInfo(task, SolutionID + ".res", FileType.melviren, pollingInfo));
                outputFileInfos.Add(TaskInfoFactory.CreateAppendedTaskFileInfo(task, SolutionID + ".uns_pid", FileType.melviren, pollingInfo));
                outputFileInfos.Add(TaskInfoFactory.CreateAppendedTaskFileInfo(task, SolutionID + ".*.out", FileType.txt, pollingInfo));
                outputFileInfos.Add(TaskInfoFactory.CreateAppendedTaskFileInfo(task, SolutionID + "_*.out", FileType.txt, pollingInfo));
                outputFileInfos.Add(TaskInfoFactory.CreateAppendedTaskFileInfo(task, SolutionID + ".uns_out", FileType.txt, pollingInfo)); 
            }

            // The definition names the Workbench_ICEPAK application along with the input and
            // output lists.
            return new SimpleTaskDefinition(task, "Workbench_ICEPAK", inputFileInfos, outputFileInfos);
        }

        public Addins.Infrastructure.Solving.Xml.CommandsXmlFileWrapper CreateCommandsXmlFile(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider ComponentSolveSettings)
        {
            // The commands XML is empty; the solver gets its arguments through WriteArguments
            // instead.
            return new EmptyCommandsXmlFile("Icepak", ComponentSolveSettings);
        }

        Melmedex.JobManager.Data.ComponentSolveSettingsEntity ICanStartSolverTask.GetComponentSolveSettingsEntity(
                SolverTask task, 
                SolverTaskStartTag startTag)
        {
            throw new NotImplementedException();
        }

        public void AddAdditionalSecInputs(
                SolverTask task,
                SolverTaskStartTag startTag,
                AddinSecInputWriter secInputWriter,
                ISolutionSettingsEntityProvider ComponentSolveSettings,
                ExpertProperties expertProperties,
                IUadpInformationProvider uadpInformation)
        {
            // Writes JobName under the key IcepakJobName, which is the only extra SEC input.
            secInputWriter.WriteInputData("IcepakJobName", this.JobName);
        }

        public bool UseDirectArgumentWriting
        {
            // Returning true makes the framework ask WriteArguments for the command line.
            get { return true; }
        }

        public void WriteArguments(
                SolverTask task,
                SolverTaskStartTag startTag,
                bool isComponentRsmUpdate,
                Action<string> writeArgumentFunction)
        {
            // The whole argument string is written in one call, built from the first line of
            // launcher.txt plus any process flag.
            writeArgumentFunction(
                        GetCommandLineArgs(
                                isComponentRsmUpdate,
                                task.IsRunningAsPartOfDesignPointUpdateViaRsm));
        }

        public ProcessStartInfo CreateProcessStartInfo(
                SolverTask task,
                SolverTaskStartTag startTag,
                ISolutionSettingsEntityProvider solutionSettings)
        {
            // The process starts without the shell and without an error dialog, so a start failure
            // does not open a dialog.
            return new ProcessStartInfo
            {
                ErrorDialog = false,
                UseShellExecute = false,
            };
        }

        /// <summary>
        /// The explicit interface implementation returns the base DataObject reference.
        /// </summary>
        DataReference IDataModelObject.GetDataReference()
        {
            return base.GetDataReference();
        }

        #endregion  ISolverErrorProvider Members
    }
}
