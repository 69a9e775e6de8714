using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Scripting;


using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.CFXCore;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.Foundation;

namespace Melmedex.CFX.CFXCore.Commands
{
	// ==================================================================
	// EditRunDefinitionCommand
	// ==================================================================
	/// <summary>
	/// <para>
	/// Open the CFX-Solver Manager editor to allow modification of the run definition
	/// for the CFX Solution component.
	/// </para>
    /// <para>
    /// Note that CFX-SolverManager is a GUI-only component that is not scriptable.
    /// This command will not be journaled when invoked through the GUI.
    /// For batch operations, omit this command and use SetExecutionControl.  If
    /// execution control is specified in the Setup component, it may be necessary to use
    /// this command with the appropriate value for the ExecutionControlOption parameter.
    /// Alternatively, the ExecutionControlOption property of the Solution component
    /// can be modified directly in the script to ensure no execution control conflicts are detected.
    /// </para>
	/// </summary>
[Command("EditRunDefinition", Exposure = ExposureLevel.None, Namespace = "CFX")]
[DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "Edit")]
	public class EditRunDefinitionCommand : ICommand
	{


		// ------------------------------------------------------------------
		// Execute
		// ------------------------------------------------------------------
        /// <summary>
        /// Execute the command.  Normally only called by the Melmedex Core command evaluation mechanism,
        /// not by user code.
        /// </summary>
        /// <param name="context">The context to carry out the command in. </param>
        public void Execute(IFullContext context )
		{
		    // The container is looked up with the Foundation add-in key and cast with "as", so a
		    // reference to anything other than a data object container yields null here and the
		    // loop below would throw.
		    Melmedex.Core.DataModel.DataObjects.DataObjectContainer container =
			    context.Project.GetContainerObject(this.Container, Melmedex.CFX.Foundation.FoundationAddin.ContainerKey) as Melmedex.Core.DataModel.DataObjects.DataObjectContainer;


			// Get the runtime information
            CFXSolutionSource results = null;
            // Objects of type "CFXSolutionProperties" are scanned and only the first one that is a
            // CFXSolutionSource is used; any later matches are ignored.
            foreach (Melmedex.Core.DataModel.DataObjects.DataObject obj in container.GetDataObjectsByType("CFXSolutionProperties"))
            {
                if (obj is CFXSolutionSource)
                {
                    results = (CFXSolutionSource)obj;
                    break;
                }
            }

            // With no solution source in the container the command ends quietly: no property
            // change is queued and no editor is opened.
            if (results == null)
            {
                return;
            }

		    // IssueWarning is only a starting value; each enum member below replaces it, so it
		    // survives only for a value outside the enum.
		    CFXSolutionSource.ExecutionControlSourceEnum ecOption = CFXSolutionSource.ExecutionControlSourceEnum.IssueWarning;
		    bool setECOption = false;
		    // The switch runs under the container write lock because the Default case reads the
		    // stored ExecutionControlOption property from the solution source.
		    using (context.ContainerWriteLock(this.Container))
		    {
		        switch (this.ExecutionControlOption)
		        {
                    // Default reuses whatever conflict handling is already stored on the
                    // component, so the command adds no choice of its own.
                    case ExecutionControlConflictOptions.Default:
		                ecOption = results.ExecutionControlOption;
		                break;

		            // The one-off variants choose the source of execution control for this edit
		            // only and leave the stored property unchanged.
		            case ExecutionControlConflictOptions.UseSetupExecutionControl:
		                ecOption = CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSetup;
		                break;

                    // The "Always" variants also set setECOption, so the same choice is written
                    // back to the component and later Default runs use it.
                    case ExecutionControlConflictOptions.UseSetupExecutionControlAlways:
		                setECOption = true;
		                ecOption = CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSetup;
		                break;

                    case ExecutionControlConflictOptions.UseSolutionExecutionControl:
		                ecOption = CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSolution;
		                break;

                    case ExecutionControlConflictOptions.UseSolutionExecutionControlAlways:
		                setECOption = true;
		                ecOption = CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSolution;
		                break;
		        }
		    }  // write lock set

		    // Conflict options setting which change a property.
		    if (setECOption)
		    {
		        // The property write is queued as a separate asynchronous operation on a callback
		        // context after the lock is released, so DefineRun below may start before the
		        // stored value changes; it is given ecOption directly and does not depend on that
		        // write.
		        context.InvokeOperationAsync("SetProperty", new Operation(() => SetEntityPropertyCommand.InvokeAsync(context.CreateCallbackContext(), results.GetDataReference(), "ExecutionControlOption", ecOption)));
		    }

	        // ecOption is passed explicitly so the one-off choices take effect even though nothing
	        // is stored for them.
	        results.DefineRun(context, ecOption);
		}


		// ------------------------------------------------------------------
		// EditRunDefinition
		// ------------------------------------------------------------------
        /// <summary>
        /// Open the CFX-Solver Manager editor to allow modification of the run definition.
        /// </summary>
        /// <param name="Container">Data Container for a CFX Solution component.</param>
        /// <param name="ExecutionControlOption">Specifies how to handle conflicts in execution
        /// control if they exist.
        /// <list><listheader>Available options:</listheader>
        /// <item><term>Default</term><description>use On Execution Control Conflict property setting</description></item>
        /// <item><term>UseSetupExecutionControl</term><description>Edit Run Defintion using execution 
        ///         control from the Setup container</description></item>
        /// <item><term>UseSetupExecutionControlAlways</term><description>change On Execution Control 
        ///         Conflict property to 'Use Setup Cell Execution Control' and proceed with Edit Run Defintion</description></item>
        /// <item><term>UseSolutionExecutionControl</term><description>Edit Run Defintion using 
        ///         execution control from the Solution container</description></item>
        /// <item><term>UseSolutionExecutionControlAlways</term><description>change On Execution 
        ///         Control Conflict property to 'Use Solution Cell Execution Control' and proceed with Edit Run Defintion</description></item>
        /// </list></param>
        [Parameter(DeprecatedAlias = "Solution")]
	    public DataContainerReference Container;

		/// <summary>
		/// When the parameter is omitted it is Default, which defers to the component's stored
		/// conflict setting.
		/// </summary>
		[Parameter(Default = ExecutionControlConflictOptions.Default, IsOptional = true)]
        public ExecutionControlConflictOptions ExecutionControlOption;

        /// <summary>
        /// The field is public and never read or written anywhere in the code shown.
        /// </summary>
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Records which parameters were explicitly set, in the order the setters were called; it
        /// stays null until the first setter or the _SpecifiedArguments_ setter runs.
        /// </summary>
        private List<string> _argumentsList_;


		// ------------------------------------------------------------------
		// Invocation helpers
		// ------------------------------------------------------------------
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// The wait variants mark the configuration as WillBeWaitedFor before invoking, then block
        /// on the result.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            return context.InvokeAsync(progressMonitor, command);
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            // The caller's configuration is cloned so that setting WillBeWaitedFor does not change
            // the object the caller passed in.
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// These overloads use the ambient command context instead of one passed in by the caller.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        public static void InvokeAndWait(DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = Create(Container, ExecutionControlOption);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// The parameterless Create sets no arguments, so _SpecifiedArguments_ stays null until a
        /// setter is called.
        /// </summary>
        public static EditRunDefinitionCommand Create()
        {
            return new EditRunDefinitionCommand();
        }

        public static EditRunDefinitionCommand Create(DataContainerReference Container)
        {
            EditRunDefinitionCommand command = new EditRunDefinitionCommand();
            command.SetContainer(Container);
            return command;
        }

        public static EditRunDefinitionCommand Create(DataContainerReference Container, ExecutionControlConflictOptions ExecutionControlOption)
        {
            EditRunDefinitionCommand command = new EditRunDefinitionCommand();
            command.SetContainer(Container);
            command.SetExecutionControlOption(ExecutionControlOption);
            return command;
        }

        public EditRunDefinitionCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            // Each setter appends the parameter name with no duplicate check, so calling a setter
            // twice lists that name twice.
            _arguments_.Add("Container");
            return this;
        }

        public EditRunDefinitionCommand SetExecutionControlOption(ExecutionControlConflictOptions new_ExecutionControlOption)
        {
            ExecutionControlOption = new_ExecutionControlOption;
            _arguments_.Add("ExecutionControlOption");
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The getter may return null when nothing was specified; the setter copies the sequence
        /// into a new list, so later changes to the source do not affect this command.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        public static string _GetDocumentation_(string paramName)
        {
            // An empty name asks for the command's own summary; a name that matches no parameter
            // gets null.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>\r\n Open the CFX-Solver Manager editor to allow modification of the run definition\r\n for the CFX Solution component.\r\n </para>\r\n <para>\r\n Note that CFX-SolverManager is a GUI-only component that is not scriptable.\r\n This command will not be journaled when invoked through the GUI.\r\n For batch operations, omit this command and use SetExecutionControl.  If\r\n execution control is specified in the Setup component, it may be necessary to use\r\n this command with the appropriate value for the ExecutionControlOption parameter.\r\n Alternatively, the ExecutionControlOption property of the Solution component\r\n can be modified directly in the script to ensure no execution control conflicts are detected.\r\n </para>\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Data Container for a CFX Solution component.";
            }
            if (paramName == "ExecutionControlOption")
            {
                return "Specifies how to handle conflicts in execution control if they exist.\r\n <list><listheader>Available options:</listheader>\r\n <item><term>Default</term><description>use On Execution Control Conflict property setting</description></item>\r\n <item><term>UseSetupExecutionControl</term><description>Edit Run Defintion using execution \r\n         control from the Setup container</description></item>\r\n <item><term>UseSetupExecutionControlAlways</term><description>change On Execution Control \r\n         Conflict property to 'Use Setup Cell Execution Control' and proceed with Edit Run Defintion</description></item>\r\n <item><term>UseSolutionExecutionControl</term><description>Edit Run Defintion using \r\n         execution control from the Solution container</description></item>\r\n <item><term>UseSolutionExecutionControlAlways</term><description>change On Execution \r\n         Control Conflict property to 'Use Solution Cell Execution Control' and proceed with Edit Run Defintion</description></item>\r\n </list>";
            }
            return null;
        }

        /// <summary>
        /// Lazily creates the list so the setters can always append without a null check.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

		/// <summary>
        /// Behavior options when an execution control conflicts exist.  Use the 'Default' value to
        /// use the value of the 'On Execution Control Conflicts' property of the Solution component.
        /// <list>
        /// <listheader>Option summary</listheader>
        /// <item>
        /// <description>DefaultUse the value of the 'On Execution Control Conflicts' property of the Solution component</description>
        /// </item>
        /// <item>
        /// <description>UseSetupExecutionControlUse Setup assignment and continue</description>
        /// </item>
        /// <item>
        /// <description>UseSetupExecutionControlAlwaysUse Setup assignment and continue, set 'On Execution Control Conflicts' property of the Solution component accordingly</description>
        /// </item>
        /// <item>
        /// <description>UseSolutionExecutionControlUse Solution assignment and continue</description>
        /// </item>
        /// <item>
        /// <description>UseSolutionExecutionControlAlwaysUse Solution assignment and continue, set 'On Execution Control Conflicts' property of the Solution component accordingly</description>
        /// </item>
        /// </list></summary>
        public enum ExecutionControlConflictOptions
        {
            /// <summary>Use the value of the 'On Execution Control Conflicts' property of the Solution component </summary>
            Default = 0,
            /// <summary>Use Setup assignment and continue </summary>
            UseSetupExecutionControl,
            /// <summary>Use Setup assignment and continue, set 'On Execution Control Conflicts' property of the Solution component accordingly</summary>
            UseSetupExecutionControlAlways,
            /// <summary>Use Solution assignment and continue </summary>
			UseSolutionExecutionControl,
            /// <summary>Use Solution assignment and continue, set 'On Execution Control Conflicts' property of the Solution component accordingly</summary>
			UseSolutionExecutionControlAlways
        }


	}
	// END Command EditRunDefinition
		
}  // namespace Melmedex.CFX.CFXCore.Commands
