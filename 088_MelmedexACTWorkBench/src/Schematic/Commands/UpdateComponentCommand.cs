/*
 * Updates a workflow component, either by running its update callback in process or by handing it
 * to a background job. Execute looks up the task for the container, refreshes it, and reads the
 * component's solve settings to choose a path. The local path invokes OnUpdate and then signals
 * the container as updated. The background path goes through startPendingState: it records file
 * paths on the background task entity and calls OnCreateJobInput. It then either submits a job
 * definition built by createRSMInfo to JobManager or starts the program directly through
 * SolveBackground. GetFileIDMapper and GetArgumentString turn file ids in program arguments into
 * paths inside the add-in working directory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.JobManager;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.ACT.WorkBenchData.Schematic.Data;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// Registered as UpdateComponent in the ACT namespace; the public fields marked Parameter are
    /// the command's inputs and outputs.
    /// </summary>
    [Command("UpdateComponent", Namespace = "ACT", Exposure = ExposureLevel.Alpha)]
    public class UpdateComponentCommand : ICommand
    {
        /// <summary>
        /// The reference to our component's container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Only the background path sets this output, to the Pending state built by
        /// startPendingState; a local run leaves it untouched.
        /// </summary>
        [Parameter]
        public Output<UpdateState> UpdateState;
        [Parameter]
        public ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

        #region ICommand Members
        /// <summary>
        /// This command handles the updating of the component.  Its main mission is to 
        /// generate all of its outputs and invoke any operation or application
        /// that will update internal data values.
        /// </summary>
        /// <param name="context">The current context.</param>
        public void Execute(IFullContext context)
        {
            // Get the Component (aka Task)
            Task component = ((UserTask)Queries.GetACTTaskForContainerQuery.InvokeAndWait(Container)).Entity;

            // Force an Update - The Callback code uses the Component's Properties as inputs, so they need to be up to date
            RefreshComponentCommand.InvokeAndWait(context, Container, null);
            // Fetched after the refresh so the settings read below reflect current values; the as
            // cast yields null if the object is not a DataObjectContainer.
            DataObjectContainer component_container = context.Project.GetContainerObject(Container, Utilities.ContainerKey) as DataObjectContainer;

            // Must the run happen on RSM?
            ComponentSolveSettingsForAddinEntity solutionEntity = null;
            // Stays false unless the component has at least one RsmJob, a solve settings entity
            // exists, and its option is anything other than Local.
            bool updateOnRSM = false;
            RsmJob job = null;

            // Safe guard if the component has a RsmJob defined.
            if (component.RsmJobs.Count > 0)
            {
                // Only the first job is considered; any further jobs in RsmJobs are ignored by
                // this command.
                job = component.RsmJobs[0];

                // The read lock covers the query of the container's data objects and the read of
                // the update option.
                using (context.ContainerReadLock(Container))
                {
                    var solutionEntities = component_container.GetDataObjectsByType<ComponentSolveSettingsForAddinEntity>();
                    if (!solutionEntities.IsEmpty())
                    {
                        // When several settings entities exist, the first one returned decides the
                        // run mode.
                        solutionEntity = solutionEntities.First();
                        Melmedex.JobManager.Data.JobRunMode updateOption = solutionEntity.UpdateOption;

                        // Local keeps the in-process path. UseRsmConfiguration goes to the
                        // background and keeps solutionEntity, which later makes startPendingState
                        // submit to JobManager. UseSubmitJobOptions and any unlisted value also go
                        // to the background, but clear solutionEntity, so the program is started
                        // directly by SolveBackground instead.
                        switch (updateOption)
                        {
                            case Melmedex.JobManager.Data.JobRunMode.Local:
                                break;
                            case Melmedex.JobManager.Data.JobRunMode.UseRsmConfiguration:
                                updateOnRSM = true;
                                break;
                            case Melmedex.JobManager.Data.JobRunMode.UseSubmitJobOptions:
                            default:
                                updateOnRSM = true;
                                solutionEntity = null;
                                break;
                        }
                    }
                }
            }

            // The background path returns early and skips SignalUpdated at the end, so the
            // container is not marked updated here.
            if (updateOnRSM)
            {
                // go into background, let the system decompose this operation into a start/query/complete sequence.
                UpdateState us = startPendingState(context, component_container, solutionEntity, Container, job, component);
                // Publishes the pending state through the UpdateState output.
                Melmedex.Core.Commands.Output.SetIfNotNull(UpdateState, us);
                return;
            }
            else
            {
                // Call the UpdateCallback
                if (component.OnUpdate != null && component.OnUpdate.IsValid)
                {
                    // Save the original value:
                    bool useUIThread = ProjectApplicationAPI.UseUIThread;
                    // The UI-thread flag is switched off for the callback and the saved value is
                    // written back after the callback returns.
                    ProjectApplicationAPI.UseUIThread = false;

                    // Recording is disabled on the root context for the duration of the callback.
                    using (context.RootContext.DisableRecording())
                    {
                        // Invoke the Update callback.
                        component.OnUpdate.Invoke(component.UserEntity);
                    }

                    //Restore the original setting
                    ProjectApplicationAPI.UseUIThread = useUIThread;

                    // Throw user error if exception has been thrown during the Callback
                    if (component.OnUpdate.IsInvokeException)
                    {
                        // Callback failures are captured on the invoker and reported through
                        // IsInvokeException rather than propagating from Invoke, so they are
                        // checked here afterwards.
                        Exception excp = component.OnUpdate.InvokeException;

                        // User  exception may have wrapped exception so extract it and user that.
                        excp = excp.InnerException == null ? excp : excp.InnerException;

                        // Unwraps up to two levels. Example: A wrapping B wrapping C makes excp B
                        // and takes the message from C. A wrapping only B uses B for both. A with
                        // no inner exception uses A itself.
                        string message = excp.InnerException == null ? excp.Message : excp.InnerException.Message;
                        throw new UserReadableFailureException(string.Format("User OnUpdate Callback Error:{0}", message), excp);
                    }
                }
            }

            // Service already done, let's signal our updated status to other listeners.
            DataObjectContainer container = context.Project.GetContainerObject(Container, Utilities.ContainerKey) as DataObjectContainer;

            // SignalUpdated runs under the container's write lock, after the callback has finished
            // and any callback error has already been thrown.
            using (context.ContainerWriteLock(Container))
            {
                container.SignalUpdated();
            }
        }
        #endregion

        #region RSM
        /// <summary>
        /// Returns an UpdateState in Pending state that points at the container's background task
        /// entity. Along the way it writes file paths and callback-generated inputs, then submits
        /// or starts the job. It does not wait for the job to finish.
        /// </summary>
        internal UpdateState startPendingState(IFullContext context,
                                                      DataObjectContainer container,
                                                      ComponentSolveSettingsForAddinEntity solutionEntity,
                                                      DataContainerReference sourceContainer,
                                                      RsmJob job,
                                                      Task component)
        {
            // create the state machine instance.
            UpdateState us = new UpdateState();

            // set pending state.
            us.State = Melmedex.ProjectSchematic.UpdateState.StateCode.Pending;

            // create background task container and add metadata.
            DataReference bgTask = null;
            using (context.ContainerReadLock(container.ContainerReference))
            {
                // Uses the first data reference of type BackgroundTaskEntity in the container; the
                // file paths and metadata below are written onto it.
                bgTask = context.Project.GetDataReferencesByType(container.ContainerReference, "BackgroundTaskEntity")[0];
            }
            us.BackgroundTask = bgTask;

            // Keys are a token followed by a zero-based index. Example: inputs a.dat and b.dat
            // give InputFileToken+"0" and InputFileToken+"1", mapped to workingDirectory\a.dat and
            // workingDirectory\b.dat.
            us.AddinBackgroundTaskInfo = new Dictionary<string, string>();

            // Get the active unique system directory for a queried system DataContainer
            string uniqueSystemDirName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container.ContainerReference);

            // Retrieve the file path to the Active Unique Directory to houst files for this Add-in container.
            string workingDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSystemDirName, "ACT");

            // Generate paths to input files
            int counter = 0;
            List<string> inputFilePaths = new List<string>();
            // Paths follow the job's declared input order; the same list is later passed to
            // OnCreateJobInput and stored as the InputFiles property.
            foreach (InputFile inputFile in job.InputFiles)
            {
                string inFilePath = Path.Combine(workingDirectory, inputFile.Name);
                inputFilePaths.Add(inFilePath);
                string key = string.Format("{0}{1}", BackgroundTaskEntity.InputFileToken, counter.ToString());
                us.AddinBackgroundTaskInfo.Add(key, inFilePath);
                counter++;
            }

            // Generate paths to output files
            {
                // The counter restarts at zero for outputs, so input and output keys are kept
                // apart only by their different tokens.
                counter = 0;
                List<string> outputFilePaths = new List<string>();
                foreach (OutputFile outputFile in job.OutputFiles)
                {
                    string outFilePath = Path.Combine(workingDirectory, outputFile.Name);
                    outputFilePaths.Add(outFilePath);
                    string key = string.Format("{0}{1}", BackgroundTaskEntity.OutputFileToken, counter.ToString());
                    us.AddinBackgroundTaskInfo.Add(key, outFilePath);
                    counter++;
                }

                // Call OnCreateJobInput
                try
                {
                    // The callback runs before the job is submitted or started, so whatever it
                    // writes to the input paths is in place beforehand.
                    if (job.OnCreateJobInput != null && job.OnCreateJobInput.IsValid)
                    {
                        // Save the original value:
                        bool useUIThread = ProjectApplicationAPI.UseUIThread;
                        ProjectApplicationAPI.UseUIThread = false;

                        // Invoke the OnCreateJobInput Command
                        using (context.RootContext.DisableRecording())
                        {
                            job.OnCreateJobInput.Invoke(component.UserEntity, inputFilePaths);
                        }

                        //Restore the original setting
                        ProjectApplicationAPI.UseUIThread = useUIThread;
                    }
                }
                catch (Exception excp)
                {
                    // The callback's exception is rethrown with only its message; the original
                    // exception is not attached as the inner exception.
                    throw new UserReadableFailureException(string.Format("User On Create Job Input Callback Error:{0}", excp.Message));
                }

                // These properties describe the job on the background task entity: full input and
                // output paths, the entity type and the owning container.
                var props = new Dictionary<string, object>();
                props["InputFiles"] = inputFilePaths;
                props["OutputFiles"] = outputFilePaths;
                props["EntityType"] = "ACTObject";
                props["WorkflowTask"] = container.ContainerReference;

                // write file paths to background task container.
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    context.Project.SetProperties(bgTask, props);
                }

                // should it go to JobManager or be done here?
                JobManager.JobDefinition jobDefinition = null;
                // solutionEntity is non-null only for the UseRsmConfiguration option, as set in
                // Execute.
                if (solutionEntity != null)
                {
                    // create JobInfo for presenting to JobManager
                    jobDefinition = createRSMInfo(context, workingDirectory, job);
                    JobToken jobToken = JobManager.JobManager.Instance.SubmitJob(solutionEntity, jobDefinition);

                    ulong jobId = jobToken.JobId;
                }
                else
                {
                    // run it using the default scheduler.
                    SolveBackground(context, container.ContainerReference, job, workingDirectory);
                }
                // Returned immediately; the job may still be queued or running at this point.
                return us;
            }
        }

        /// <summary>
        /// Builds the JobManager definition from the job's input and output file names, the working
        /// directory, a description based on the container name and the DownloadAll option. As a
        /// side effect, it writes a commands XML file describing the application per platform and
        /// its arguments.
        /// </summary>
        private JobManager.JobDefinition createRSMInfo(IFullContext context,
                                                              string workingDirectory, RsmJob job)
        {
            // With fileType "xml", this resolves to commands.xml in the working directory, with
            // its backslashes doubled.
            string commandFilePath = GetSolutionFilename(context, workingDirectory, "commands", "xml");

            // Gather RSM information...
            List<string> inputFilePaths = new List<string>();
            List<JobFileInfo> inputJobFileInfo = new List<JobFileInfo>();
            {
                foreach (InputFile inputFile in job.InputFiles)
                {
                    JobFileInfo info = new JobFileInfo(inputFile.Name);

                    inputJobFileInfo.Add(info);
                    inputFilePaths.Add(Path.Combine(workingDirectory, inputFile.Name));
                }


                List<string> outputFilePaths = new List<string>();
                List<JobFileInfo> outputJobFileInfo = new List<JobFileInfo>();
                {
                    foreach (OutputFile outputFile in job.OutputFiles)
                    {
                        JobFileInfo info = new JobFileInfo(outputFile.Name);

                        outputJobFileInfo.Add(info);
                        outputFilePaths.Add(Path.Combine(workingDirectory, outputFile.Name));
                    }

                    JobManager.JobDefinition returnDefinition = new JobManager.JobDefinition(inputJobFileInfo, outputJobFileInfo, workingDirectory,
                                                                                                                Container.Name + " ACT Worklfow remote update", "ACT_WORKFLOW", JobManager.DownloadOption.DownloadAll);

                    JobManager.JobApplicationsSetting appSetting = new JobManager.JobApplicationsSetting();
                    JobManager.JobArgumentsSetting args = new JobManager.JobArgumentsSetting();

                    string mw = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;

                    string applicationPath;
                    JobManager.JobCommandPlatform jobPlatform;

                    // Get location(s) of remote application
                    foreach (Platform platform in job.Programs[0].Platforms)
                    {
                        applicationPath = platform.Path;

                        switch (platform.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            case "win32":
                                jobPlatform = JobCommandPlatform.Win32;
                                break;
                            case "win64":
                                jobPlatform = JobCommandPlatform.Win64;
                                break;
                            // On linux64 the application becomes mono and the platform path is
                            // added as a Linux64-tagged argument. Because this loop runs before
                            // the argument loop, that path precedes the program's own arguments.
                            // Example: path /opt/x/tool.exe runs as mono with /opt/x/tool.exe
                            // first.
                            case "linux64":
                                applicationPath = "mono";

                                jobPlatform = JobCommandPlatform.Linux64;

                                JobSettingValue argval = new JobSettingValue(platform.Path, JobCommandPlatform.Linux64);
                                args.Arguments.Add(argval);
                                break;
                            // Platform names other than win32, win64 and linux64, compared
                            // case-insensitively, are mapped to the Generic platform.
                            default:
                                jobPlatform = JobCommandPlatform.Generic;
                                break;
                        }

                        JobSettingValue appArgument = new JobSettingValue(applicationPath, jobPlatform);
                        appSetting.Applications.Add(appArgument);
                    }

                    // get input/output file ID to address mapping
                    var fileIDMap = GetFileIDMapper(job, workingDirectory);

                    // Get application arguments
                    foreach (Argument argument in job.Programs[0].Arguments)
                    {
                        // Each argument is rendered separately through the single-item overload,
                        // so each value carries its own quoting and trailing space.
                        string argumentString = GetArgumentString(argument, fileIDMap.InputFileIDMap, fileIDMap.OutputFileIDMap);
                        args.Arguments.Add(new JobSettingValue(argumentString));
                    }

                    JobManager.JobCommand jobCommand = new JobManager.JobCommand(appSetting, args);
                    jobCommand.CommandName = job.Name;

                    JobManager.JobCommands jobCommands = new JobManager.JobCommands(new JobManager.JobCommand[] { jobCommand });
                    // The commands file is written before the definition is returned and
                    // submitted.
                    jobCommands.WriteXmlTo(commandFilePath);

                    return returnDefinition;
                }
            }
        }

        /// <summary>
        /// Generates a filepath given a specified name and working directory.
        /// </summary>
        private string GetSolutionFilename(IFullContext context, string workDirectory,
                                                  string name, string fileType)
        {
            // For fileType "xml" the name argument is ignored and the file is always commands.xml;
            // any other type gives name plus ".txt".
            string suffix = ".txt";
            string commandName = name;
            if (fileType == "xml")
            {
                commandName = "commands";
                suffix = ".xml";
            }

            string solutionPath = Path.Combine(workDirectory, commandName + suffix);
            // Every backslash is doubled. Example: C:\w\commands.xml becomes C:\\w\\commands.xml.
            return solutionPath.Replace("\\", "\\\\");
        }

        /// <summary>
        /// Solves the commands in a RSMJob using no runtime infrastructure.
        /// </summary>
        internal void SolveBackground(IFullContext context,
                                            DataContainerReference container, RsmJob job,
                                            string workingDirectory)
        {
            ApplicationConfiguration appConfig = ApplicationConfiguration.DefaultConfiguration;

            // The current session's platform name is compared case-insensitively with each
            // platform name of the job's first program.
            string currPlatform = appConfig.Platform;

            // Find the platform that matches the platform of the currently running AWP session
            var matchedPlatforms = System.Linq.Enumerable.Where(job.Programs[0].Platforms, platform =>
                                                platform.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture).Equals(currPlatform.ToLower(System.Globalization.CultureInfo.InvariantCulture)));

            // We expect exactly one match
            if (matchedPlatforms.Count() != 1)
            {
                // Both zero matches and more than one match end here, so exactly one platform
                // entry per running platform is required.
                throw new UserReadableFailureException(Message.Format("No valid platform exists for ACT task corresponding to the active running platform ({0}).", currPlatform));
            }

            // Assign the command as it appear for this platform
            Platform matchedPlatform = matchedPlatforms.First();
            string command = matchedPlatform.Path;

            var fileIDMap = GetFileIDMapper(job, workingDirectory);

            // All arguments of the first program are joined into one string, with file-id tokens
            // replaced by paths in the working directory.
            string exeArguments = GetArgumentString(job.Programs[0].Arguments, fileIDMap.InputFileIDMap, fileIDMap.OutputFileIDMap);

            string monoCommand = "mono";
            string arguments = string.Format("\"{0}\" {1}", command, exeArguments);

            ProcessStartInfo startInfo;
            // Under a mono runtime, mono is launched with the quoted platform path followed by the
            // arguments; otherwise the platform path is launched directly.
            if (appConfig.IsRuntimeMono)
            {
                startInfo = new ProcessStartInfo(monoCommand, arguments);
            }
            else
            {
                startInfo = new ProcessStartInfo(command, exeArguments);
            }
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Minimized;

            // The process is started and its Process object disposed immediately; the command does
            // not wait for it or read its exit code.
            using (Process.Start(startInfo))
            {
            }
        }

        private string GetArgumentString(Argument argument,
                                               Dictionary<string, string> inputFilePaths,
                                               Dictionary<string, string> outputFilePaths)
        {
            return GetArgumentString(new Argument[] { argument }, inputFilePaths, outputFilePaths);
        }
        /// <summary>
        /// Builds a command line from arguments in order. Input and output tokens in values are
        /// replaced by file paths, then each argument is formatted as a bare quoted value, a
        /// switch, or a name with an optional separator and a quoted value.
        /// </summary>
        private string GetArgumentString(IEnumerable<Argument> arguments,
                                               Dictionary<string, string> inputFilePaths,
                                               Dictionary<string, string> outputFilePaths)
        {
            string exeArguments = "";
            foreach (Argument argument in arguments)
            {
                string argumentValue = argument.Value;
                if (!string.IsNullOrEmpty(argumentValue))
                {
                    // Removing the token leaves the id only when the value is the token followed
                    // by the id. Example: inputToken+"in1" gives id "in1", which is then looked
                    // up.
                    if (argumentValue.Contains(Argument.inputToken))
                    {
                        // cut out input ID
                        string inputID = argumentValue.Replace(Argument.inputToken, "");
                        string inputFilePath = "";

                        // retrieve corresponding file path for input ID to use in argument string
                        bool success = inputFilePaths.TryGetValue(inputID, out inputFilePath);
                        if (!success)
                        {
                            // Thrown when the id extracted from the value is not among the job's
                            // input file ids.
                            throw new UserReadableFailureException(Message.Format("ACT RSM Program Argument ID does not match known Input IDs for this task."));
                        }
                        // The token plus id is replaced by the full path from GetFileIDMapper.
                        argumentValue = argumentValue.Replace(Argument.inputToken + inputID, inputFilePath);
                    }

                    // Checked after input substitution, so the output token is searched in the
                    // already substituted value.
                    if (argumentValue.Contains(Argument.outputToken))
                    {
                        // cut out output ID
                        string outputID = argumentValue.Replace(Argument.outputToken, "");
                        string outputFilePath = "";

                        // retrieve corresponding file path for output ID to use in argument string
                        bool success = outputFilePaths.TryGetValue(outputID, out outputFilePath);
                        if (!success)
                        {
                            throw new UserReadableFailureException(Message.Format("ACT RSM Program Argument ID does not match known Output IDs for this task."));
                        }
                        argumentValue = argumentValue.Replace(Argument.outputToken + outputID, outputFilePath);
                    }
                }


                // An argument without a name is emitted as its quoted value; an empty value yields
                // an empty quoted string.
                if (string.IsNullOrEmpty(argument.Name))
                {
                    // no option present
                    exeArguments += string.Format("\"{0}\" ", argumentValue);
                }
                else
                {
                    // A named argument with no value is treated as a switch and emitted unquoted.
                    if (string.IsNullOrEmpty(argumentValue))
                    {
                        // no values, means that the "argument" is actually an option (a switch)
                        exeArguments += string.Format("{0} ", argument.Name);
                    }
                    else
                    {
                        string separator = "";
                        if (!string.IsNullOrEmpty(argument.Separator))
                        {
                            separator = argument.Separator;
                        }
                        // Example: Name "-o", Separator "=", value C:\w\out.txt gives
                        // -o="C:\w\out.txt" followed by a space; with no separator the name and
                        // quote touch.
                        exeArguments += string.Format("{0}{1}\"{2}\" ", argument.Name, separator, argumentValue);
                    }
                }


            }
            // The result ends with a trailing space, or is an empty string when there are no
            // arguments.
            return exeArguments;
        }

        /// <summary>
        /// Maps each input and output file id to its full path in the working directory;
        /// Dictionary.Add throws if two inputs, or two outputs, share an id.
        /// </summary>
        private JobFileIDMapper GetFileIDMapper(RsmJob job, string workingDirectory)
        {
            JobFileIDMapper returnMapper = new JobFileIDMapper();
            foreach (InputFile inputFile in job.InputFiles)
            {
                returnMapper.InputFileIDMap.Add(inputFile.Id, Path.Combine(workingDirectory, inputFile.Name));
            }
            foreach (OutputFile outputFile in job.OutputFiles)
            {
                returnMapper.OutputFileIDMap.Add(outputFile.Id, Path.Combine(workingDirectory, outputFile.Name));
            }
            return returnMapper;
        }


        #endregion
    };
}
