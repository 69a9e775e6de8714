/*
 * Runs the solver in batch mode by handing the update to a solver-task framework rather than
 * starting a process itself. RunMELMEDEX builds a SolverTaskUpdateStarter around this connection.
 * The interface members then supply what the task needs: the command line, an empty commands file,
 * the task definition with its transcript and output files, a bare process start info and extra
 * sec inputs. Settings such as job name, GPU options and the working directory come from the base
 * Connection properties. The output name "workbench_main.out" appears in the -o argument, the
 * transcript entry and the MelmedexOutFileName input, and all three must stay equal.
 */
namespace Melmedex.MELMEDEX.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Security.Permissions;
    
    using Melmedex.JobManager.Data;

    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;

    using Melmedex.MELMEDEX.Core;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
    using Melmedex.Addins.Infrastructure.Solving.Utilities;
    using Melmedex.Addins.Infrastructure.Solving.Xml;
    using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
    using Melmedex.Addins.Infrastructure.Solving.Sec;
    using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;

    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Update;

    /// <summary>
    /// BatchConnection object that runs MELMEDEX in batch mode.
    /// </summary>
    public class BatchConnection : Connection, ICanStartSolverRsmTask, ICanStartSolverBackgroundTask, ICanStartSolverTask, ICustomizeSecInput
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BatchConnection()
        {
            // Batch connections by default hide the MELMEDEX windows
            // this information is used in various places
            this.HideWindow = true;
        }

        #region ICanStartSolverRsmTask Members

        /// <summary>
        /// See ICanStartSolverRsmTask.  
        /// </summary>
        public bool UseDirectArgumentWriting
        {
            get { return true; }
        }

        /// <summary>
        /// Create the command line args used to start MELMEDEX in batch mode.
        /// </summary>
        /// <param name="argsAreForRsm">Inidicates whether or not the command line arguments are created
        /// to run a RSM job.</param>
        /// <param name="isUadpViaRsm">Indicates that the arguments are used for an UADP update
        /// that is done via RSM. This is true for all UADP
        /// updates done via RSM on the cluster.</param>
        /// <returns>The command line arguments used to start MELMEDEX in batch mode.</returns>
        public override string GetCommandLineArgs(bool argsAreForRsm, bool isUadpViaRsm)
        {
            // The base string always starts with a space, because its " -db" part is appended
            // unconditionally. Example: DatabaseMemory 1024, Processors 4, JobName "file", empty
            // options, license and machines, MPI Undefined, no read and a non-RSM run give " -db
            // 1024 -np 4 -j file -s noread -b nolist -i "workbench_main.inp" -o
            // "workbench_main.out"".
            string args = String.Format(CultureInfo.InvariantCulture,
                                        "{0} -b nolist -i \"{1}\" -o \"{2}\"",
                                        base.GetCommandLineArgs(argsAreForRsm, isUadpViaRsm),
                                        "workbench_main.inp",
                                        "workbench_main.out");

            // Strips the leading space from the base part, so the example above begins with "-db
            // 1024".
            return args.TrimStart(' ');
        }


        /// <summary>
        /// Closes the connection and does all necessary cleanup.
        /// </summary>
        public override void CloseConnection()
        {
        }

        /// <summary>
        /// Replaces the process-based check of the base class, since this class starts no Process
        /// of its own. Liveness comes from the solver task data object in the setup container whose
        /// SetupDataObject holds this connection's Guid.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public override bool IsAlive()
        {
            DataObjectContainer container = GetContainerForConnection(this.Guid);
            SolverTask task = SolverTask.GetSolverTaskDataObject(container, true);

            // Reports not alive when no task data object is found or when the task says it is not
            // running.
            return (task != null && task.IsRunning());
        }

        /// <summary>
        /// Run MELMEDEX.
        /// </summary>
        /// <param name="componentSolveSettingsEntity">The solve settings used for the run.</param>
        /// <param name="solvableDataObject">This params may not be null.</param>
        /// <returns>Returns the final update state based on the return code and the action.</returns>
        public override UpdateState RunMELMEDEX(ComponentSolveSettingsEntity componentSolveSettingsEntity, ISolvableDataObject solvableDataObject, UpdateOptions updateOptions)
        {
            // The task creator receives the solvable object and the current WorkingDir. This
            // connection is passed to the starter as the object that implements the solver-task
            // interfaces below, and the returned UpdateState is whatever the starter reports.
            SolverTaskUpdateStarter starter = new SolverTaskUpdateStarter(new MelmedexSolverTaskCreator(solvableDataObject, WorkingDir));
            return starter.StartUpdate(this, componentSolveSettingsEntity, updateOptions);
        }

        public CommandsXmlFileWrapper CreateCommandsXmlFile(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            // No commands are generated here; an empty commands file tagged "MELMEDEX" is
            // returned, and the solver input is named by -i on the command line instead.
            return new EmptyCommandsXmlFile("MELMEDEX", solutionSettings);
        }

        public bool AutoGetComponentSolveSettingsFromTaskContainer(SolverTask task, SolverTaskStartTag startTag)
        {
            // Always true, so the solve settings are taken from the task container rather than
            // from GetComponentSolveSettingsEntity.
            return true;
        }

        public void BeforeStartSolverTask(SolverTask task, SolverTaskStartTag startTag)
        {
            // Releases licenses before the solver task starts, the same step StartMELMEDEX takes
            // before launching a process directly.
            RequestReleaseACLE();
        }

        public void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory activeWorkingDirectory)
        {
            
        }

        public ComponentSolveSettingsEntity GetComponentSolveSettingsEntity(SolverTask task, SolverTaskStartTag startTag)
        {
            // Throws NotImplementedException for any call; this class relies on the settings being
            // read from the task container instead.
            throw new NotImplementedException("This method should not be called");
        }

        public TaskDefinitionBase CreateTaskDefinition(SolverTask task, SolverTaskStartTag startTag, SandboxMode sandboxModeToBeUsed)
        {
            List<TaskFileInfo> rsmOutputFiles = new List<TaskFileInfo>();

            // Output files are listed only when a sandbox is used; with SandboxMode.None the list
            // stays empty. Each output file name found for the container and working directory
            // becomes an exclusion entry.
            if (sandboxModeToBeUsed != SandboxMode.None)
            {
                IEnumerable<string> output = FileHelpers.DetermineOutputFileNames(CurrentContext.AsWriteContext, task.Container.ContainerReference,
                                                                                  task.WorkingDirectory);

                foreach (string fileName in output)
                {
                    rsmOutputFiles.Add(TaskInfoFactory.CreateExclusionTaskFileInfo(task, fileName));
                }
            }

            List<TaskFileInfo> rsmTranscript = new List<TaskFileInfo>();
            // The transcript name must match the -o file in GetCommandLineArgs and
            // MelmedexOutFileName, or the transcript is not picked up.
            rsmTranscript.Add(TaskInfoFactory.CreateSolverTranscriptTaskFileInfo(task, "workbench_main.out"));

            // The input data names "file.abt" as the interrupt file and carries the output
            // exclusion list, while the output data carries only the transcript; the null
            // arguments fill slots this definition does not use.
            AdvancedTaskDefinitionInputData definitionInputData = new AdvancedTaskDefinitionInputData(
                TaskInfoFactory.CreateInterruptTaskFileInfo(task, "file.abt"),
                null,
                null,
                rsmOutputFiles);
            AdvancedTaskDefinitionOutputData definitionOutputData = new AdvancedTaskDefinitionOutputData(
                null,
                null,
                rsmTranscript);

            return new AdvancedTaskDefinition(task, "Workbench_MELMEDEX", definitionInputData, definitionOutputData);
        }
        
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            // Only the working directory and the window style are set; the ProcessStartInfo is
            // created with a null file name and null arguments.
            ProcessStartInfo psi = new ProcessStartInfo(null, null);
            psi.WorkingDirectory = task.WorkingDirectory;

            if (this.HideWindow)
            {
                psi.WindowStyle = ProcessWindowStyle.Hidden;
            }

            return psi;
        }

        public void AddAdditionalSecInputs(SolverTask task, SolverTaskStartTag startTag, AddinSecInputWriter secInputWriter, ISolutionSettingsEntityProvider solutionSettings, ExpertProperties expertProperties, IUadpInformationProvider uadpInformation)
        {
            // Job name and out file name are always written, and the out file name must equal the
            // -o argument of GetCommandLineArgs.
            secInputWriter.WriteInputData("MelmedexJobName", JobName);
            secInputWriter.WriteInputData("MelmedexOutFileName", "workbench_main.out");

            if (String.IsNullOrEmpty(CustomExecutablePath) == false)
            {
                secInputWriter.WriteInputData("MelmedexCustomExecutable", CustomExecutablePath);
            }

            // The accelerator modifier is written for every value, including None. The GPU count
            // is written only when an accelerator is selected, and it is formatted with the
            // invariant culture.
            secInputWriter.WriteModifier("GpuAccelerator", GPUAccelerator.ToString());
            if (GPUAccelerator != DataModel.SetupDataObject.GPUAcceleratorEnum.None)
            {
                secInputWriter.WriteInputData("MelmedexNumberOfGpus", NumberOfGpusPerMachine.ToString(CultureInfo.InvariantCulture));
            }

            // Slave-node copy back is requested only for RSM or portal update options, and only
            // when this is not an RSM UADP update and DownloadDistributedFiles is set.
            if (UpdateUtilities.IsUpdateOptionRsm(task.Container.ContainerReference, Core.Addin.MelmedexMagicKey) ||
                UpdateUtilities.IsUpdateOptionPortal(task.Container.ContainerReference, Core.Addin.MelmedexMagicKey))
            {
                if (uadpInformation.IsRsmUadpUpdate == false && this.DownloadDistributedFiles)
                {
                    secInputWriter.WriteModifier("MelmedexEnableSlaveNodeCopyBack", Boolean.TrueString);
                }
            }
        }

        public void WriteArguments(SolverTask task, SolverTaskStartTag startTag, bool isComponentRsmUpdate, Action<string> writeArgumentFunction)
        {
            // isComponentRsmUpdate becomes argsAreForRsm, so component RSM updates drop -np,
            // -machines, -dis and -mpi. A design point update via RSM drops the same options
            // through isUadpViaRsm. The whole string is written in a single call.
            writeArgumentFunction(GetCommandLineArgs(isComponentRsmUpdate, task.IsRunningAsPartOfDesignPointUpdateViaRsm));
        }

        
        #endregion
    }
}
