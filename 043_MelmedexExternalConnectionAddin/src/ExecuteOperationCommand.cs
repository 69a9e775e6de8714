/*
 * Finds a named operation in a container, reads its properties and runs the script file they name
 * through the scripting engine, after prefixing the script with variable lines for the container
 * and, for external connection containers, the configuration object. The stop script, interrupt
 * script, error file and error-check settings come from the operation's properties first; they
 * fall back to the configuration's Update instruction when the operation sets
 * useUpdateConfiguration. These settings are stored in static fields on Instruction before the
 * script runs and before Instruction.checkForErrors is called. A separate query returns the
 * addin's toolbar container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Scripting;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.IO;
namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Command that wraps the script invoked by a custom GUI Operation
    /// </summary>
    [Command("ExecuteOperation", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer","ExecuteOperation")]
    public partial class ExecuteOperationCommand
    {
        /// <summary>Container for which the GUI Operation is executed</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>The name of the operation to execute</summary>
        [Parameter]
        public string Operation;

        /// <summary>
        /// The first Update instruction found in the configuration; it is only looked up for
        /// external connection containers.
        /// </summary>
        private Instruction _updateInstruct;

        public void Execute(IFullContext context)
        {
            // A null working directory leaves every script and error path as given instead of
            // combining it.
            string workingDirectory = GetWorkingDirectoryQuery.InvokeAndWait(Container);
            ReadOnlyDictionary<string, object> properties;
            using (context.ContainerReadLock(Container))
            {
                // The data type searched for is the operation name with its spaces removed, so
                // "Run Model" looks up "RunModel"; the first match is used.
                DataReference operationRef = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, Operation.Replace(" ", "")));
                properties = context.Project.GetProperties(operationRef);
            }

            bool useUpdateConfiguration = false;
            // The Update instruction fallback applies only to external connection containers whose
            // operation has a useUpdateConfiguration property at all.
            if (Container.Type == "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer" && properties.ContainsKey("useUpdateConfiguration"))
            {
                ExternalConnectionDataObject configuration;
                using (context.ContainerReadLock(Container))
                {
                    DataReference configurationRef = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType));
                    configuration = context.Project.Bind<ExternalConnectionDataObject>(configurationRef);
                }
                // If the configuration has no Update instruction, _updateInstruct stays null and
                // only the operation's own properties are used.
                useUpdateConfiguration = (bool)properties["useUpdateConfiguration"];
                foreach (Instruction instruction in configuration.InstructionList)
                {
                    if (instruction.Type == Instruction.InstructionType.Update)
                    {
                        _updateInstruct = instruction;
                        break;
                    }
                }
                // Clearing the flag when no Update instruction exists keeps the later fallback
                // branches from reading _updateInstruct while it is null.
                useUpdateConfiguration = useUpdateConfiguration && _updateInstruct != null;
            }

            IProgressMonitor monitor = context.ProgressMonitor;
            monitor.TaskDetails = "Processing instruction " + Operation;
            context.CommandCancellationStatusChanged += Instruction.OnInterrupt;

            // A stopScript property on the operation wins even when it is empty; the Update
            // instruction is then not consulted and abort stays disabled.
            monitor.CanAbort = false;
            string stopScript = null;
            if (properties.ContainsKey("stopScript"))
            {
                stopScript = (string)properties["stopScript"];
            }
            else if (useUpdateConfiguration)
            {
                stopScript = _updateInstruct.StopScript;
            }
            if (!string.IsNullOrEmpty(stopScript))
            {
                monitor.CanAbort = true;
                // With working directory C:\work and stop script stop.bat this gives
                // C:\work\stop.bat; Path.Combine returns an already rooted script path unchanged.
                Instruction._stopScript = workingDirectory == null ? stopScript : Path.Combine(workingDirectory, stopScript);
            }

            string interruptScript = null;
            monitor.CanInterrupt = false;
            if (properties.ContainsKey("interruptScript"))
            {
                interruptScript = (string)properties["interruptScript"];
            }
            else if (useUpdateConfiguration)
            {
                interruptScript = _updateInstruct.InterruptScript;
            }
            if (!string.IsNullOrEmpty(interruptScript))
            {
                monitor.CanInterrupt = true;
                Instruction._interruptScript = workingDirectory == null ? interruptScript : Path.Combine(workingDirectory, interruptScript);
            }

            string scriptFile = (string)properties["scriptFile"];
            scriptFile = workingDirectory == null ? scriptFile : Path.Combine(workingDirectory, scriptFile);
            // The missing-file check runs before any progress task begins or any script text is
            // read.
            if (!File.Exists(scriptFile))
            {
                throw new FileNotFoundException("Cannot locate file:" + scriptFile);
            }

            string script = getScriptString(Container, scriptFile, Container.Type);
            // Set before execution so the container is in place while the script runs; _dref is
            // reset because it is a static field.
            Instruction._container = Container;
            Instruction._dref = null;
            // Two work units: one is reported before the script starts, so progress sits halfway
            // while it runs, and the second is reported on success.
            monitor.BeginTask(Container.Name, 2d, null);
            monitor.UpdateTask(1d, null);

            IScriptingEngine engine = ScriptingEngineFactory.GetScriptingEngine();
            try
            {
                engine.Execute(script, context);
                // The task is completed here only if the script left it running, which avoids
                // ending it twice.
                if (monitor.ProgressStatus == ProgressStatus.Running)
                {
                    monitor.UpdateTask(1d, null);
                    monitor.EndTask(null);
                }
            }
            finally
            {
                // Ends the task when the script throws; the exception still propagates, so error
                // checking below is skipped.
                if (monitor.ProgressStatus == ProgressStatus.Running)
                {
                    monitor.EndTask(null);
                }
            }

            // Error checking uses the same precedence as the scripts: operation property first,
            // then the Update instruction.
            string errorFile = null;
            if (properties.ContainsKey("errorFile"))
            {
                errorFile = (string)properties["errorFile"];
            }
            else if (useUpdateConfiguration)
            {
                errorFile = _updateInstruct.ErrorFile;
            }
            if (!string.IsNullOrEmpty(errorFile))
            {
                // These static fields are reset on every run so values from an earlier operation
                // do not carry over.
                Instruction._checkOnError = null;
                if (properties.ContainsKey("checkOnError"))
                {
                    Instruction._checkOnError = (string)properties["checkOnError"];
                }
                else if (useUpdateConfiguration)
                {
                    Instruction._checkOnError = _updateInstruct.CheckOnError;
                }
                Instruction._includeErrorString = false;
                if (properties.ContainsKey("includeErrorString"))
                {
                    Instruction._includeErrorString = (bool)properties["includeErrorString"];
                }
                else if (useUpdateConfiguration)
                {
                    Instruction._includeErrorString = _updateInstruct.IncludeErrorString;
                }
                Instruction.checkForErrors(errorFile, workingDirectory);
            }
        }

        /// <summary>
        /// Builds the script text: a container assignment line, a configuration object line for
        /// external connection containers, then the file contents. The checks use the Container
        /// field rather than the parameters.
        /// </summary>
        private string getScriptString(DataContainerReference container, string scriptFile, string containerType)
        {
            string script = "";
            string containerName = container.Name;
            // Backslashes are doubled before quotes are escaped, so O'Neil\a becomes O\'Neil\\a.
            // Reversing the order would double the backslash added for the quote.
            string escapedName = containerName.Replace("\\", "\\\\").Replace("'", "\\'");
            string containerLine = "container='" + escapedName + "'\r\n";
            string configurationLine = "configurationObject ='/" + escapedName + "/ExternalConnectionProperties:" + Constants.ExternalConnectionReferenceName + "'\r\n";
            script += containerLine;
            if (Container.Type == "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer")
            {
                script += configurationLine;
            }
            StreamReader reader = new StreamReader(scriptFile);
            script += reader.ReadToEnd();
            reader.Close();
            return script;
        }
    }

    /// <summary>
    /// Query to wrap the retrieval of toolbar container to be passed to the operation executed by
    /// the toolbar button
    /// </summary>
    [Query("GetToolbarContainer", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public partial class GetToolbarContainerQuery
    {
        /// <summary>Created FileTypesContainer</summary>
        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<DataContainerReference> ToolbarContainer;
        /// <summary>
        /// ToolbarContainer is optional, so the null check sets the toolbar container only when an
        /// output is supplied.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            if(ToolbarContainer != null)
            {
                this.ToolbarContainer.Set(Addin.toolbarCRef);
            }
        }
    }
}
