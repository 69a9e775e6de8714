/*
 * Defines the hidden AQWA command "RefreshResults". When executed, it finds the model, setup,
 * solution and results containers of the system that owns the passed container. It then starts the
 * smart editor and the AQWA connection through the model container, pushes changed parameter
 * values for all four containers, and sends a state request for the passed container.
 * ValidateArguments accepts only a model or results container and rejects every other type. The
 * generated members create an instance, record "Container" as a specified argument through
 * SetContainer, and hand the instance to a command context, either returning the async result or
 * blocking on Wait().
 */
namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Refresh upstream data for the AQWA Model.
    /// </summary>
    [global::Melmedex.Core.Commands.Command("RefreshResults", Namespace="AQWA", Exposure=global::Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling(@"Melmedex.AQWA.CoreAddin:AqwaResults", @"Refresh")]
    public class RefreshResultsCommand : global::Melmedex.Core.Commands.ICommand, global::Melmedex.Core.Commands.ICommandBase
    {
        /// <summary>
        /// Model container to refresh.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter()]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing list for the names of the arguments that have been set. It stays null until
        /// SetContainer reaches it through _arguments_ or until _SpecifiedArguments_ is assigned,
        /// so a command built with Create() and never given a container reports null here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public void Execute(global::Melmedex.Core.Commands.IFullContext context)
        {
            // Runs before any lookup or connection, so if it throws, AQWA is not started and no
            // parameter values are pushed.
            CoreAddin.ThrowExceptionIfAqwaEditorBusy(context, Container);
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // Resolves the system that Container belongs to. All four lookups below search under
            // this reference, so model, setup, solution and results come from the same system as
            // Container, whichever of the two allowed types Container is.
            global::Melmedex.Core.DataModel.DataReference systemReference = Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference((global::Melmedex.Core.Commands.IProtectedContext)context, Container);
            // Each lookup matches an exact container type string. The model and results strings
            // must stay identical to the ones ValidateArguments compares against, or a container
            // could pass validation and not be found here.
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, systemReference);
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference setupItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemReference);
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference solutionItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, systemReference);
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference resultsItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, systemReference);
            
            // Blocks until the smart editor command for Container has finished, so the AQWA start
            // on the next line never overlaps it.
            SmartEditorStartInvoker.InvokeAndWait(context, Container);
            // Connects through modelItem rather than Container, so even when a results container
            // is passed, the AQWA session is opened through the model of the same system.
            CoreAddin.StartAndConnectToAQWA(context, modelItem);
            // These are plain sequential calls, so parameter values are pushed in model, setup,
            // solution, results order, each finishing before the next starts, and all of them run
            // after the connection above is made.
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, modelItem, false);
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, setupItem, false);
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, solutionItem, false);
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, resultsItem, false);
            // The state request targets Container itself, which at this point may be either a
            // model or a results container, as ValidateArguments allows both.
            SendStateRequest.InvokeAndWait(context, Container);
        }
        /// <summary>
        /// Validates the arguments of the command.
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public void ValidateArguments(global::Melmedex.Core.Commands.IFullContext context)
        {
			string containerType = context.Project.GetContainerType(Container);
            // String.Equals(string) is ordinal and case-sensitive. Only the exact model or results
            // type name passes.
            if (!containerType.Equals("Melmedex.AQWA.CoreAddin:AqwaModel") && !containerType.Equals("Melmedex.AQWA.CoreAddin:AqwaResults"))
            {
                // Every rejected type produces the same InvalidOperationException, with its text
                // passed through Locale.Message.Format.
                throw new global::System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Builds a fresh command, records Container through SetContainer and returns the
        /// CommandAsyncResult at once. Waiting is left to the caller.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Creates a new InvokeConfiguration with WillBeWaitedFor set to true, passes it with the
        /// command, and then blocks on Wait() until the command finishes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Hands progressMonitor to the context directly alongside the command. No
        /// InvokeConfiguration is built, and the call does not wait.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Same as the plain blocking overload, but also stores progressMonitor on the new
        /// configuration before invoking.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            // WillBeWaitedFor is set on what Clone() returns, not on the configuration object the
            // caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The overloads without a context parameter send the command through
        /// CurrentContext.AsCommandContext instead.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The command returned here has Container unset and no argument list, so
        /// _SpecifiedArguments_ reads null until SetContainer is called.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshResultsCommand Create()
        {
            return new RefreshResultsCommand();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshResultsCommand Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsCommand command = new RefreshResultsCommand();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Stores the reference and appends "Container" to the argument list. Each call appends
        /// again, so two calls list the name twice. It returns this so it can be chained after
        /// Create().
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshResultsCommand SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Invokes this already-built instance and blocks. Unlike the static InvokeAndWait
        /// overloads, it passes no configuration with WillBeWaitedFor set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// In the instance overloads the progress monitor comes before the context, the reverse of
        /// the static overloads.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The getter returns the backing list itself, or null if nothing was recorded. The setter
        /// copies the given sequence into a new list, so later changes to the caller's sequence are
        /// not seen, and a null value makes the List constructor throw ArgumentNullException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new global::System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// An empty name returns the class summary and "Container" returns the parameter text. Any
        /// other name, including "container" in lower case since == is ordinal, returns null. A
        /// null name throws NullReferenceException at the Length check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Refresh upstream data for the AQWA Model.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Model container to refresh.";
            }
            return null;
        }

        /// <summary>
        /// Creates the backing list on first access, so SetContainer can always append without
        /// checking for null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new global::System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
