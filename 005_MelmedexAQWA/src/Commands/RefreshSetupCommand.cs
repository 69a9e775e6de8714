/*
 * Defines the hidden AQWA command "RefreshSetup", which accepts only a setup container. When
 * executed, it fetches the setup entity and resolves the model, setup, solution and results
 * containers of the owning system. It then starts the smart editor and the AQWA connection through
 * the model container, pushes changed parameter values for all four containers, and sends a state
 * request for the setup container it found. A private helper tests whether a connection's
 * container appears in a per-type dictionary of modified containers. The generated members create
 * an instance, record "Container" through SetContainer, and hand it to a command context, either
 * returning the async result or blocking on Wait().
 */
namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Refresh upstream data for the AQWA Setup.
    /// </summary>
    [global::Melmedex.Core.Commands.Command("RefreshSetup", Namespace="AQWA", Exposure=global::Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling(@"Melmedex.AQWA.CoreAddin:AqwaSetup", @"Refresh")]
    public class RefreshSetupCommand : global::Melmedex.Core.Commands.ICommand, global::Melmedex.Core.Commands.ICommandBase
    {
        /// <summary>
        /// Setup container to refresh.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter()]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing list for the names of the arguments that have been set. It remains null until
        /// SetContainer reaches it through _arguments_ or _SpecifiedArguments_ is assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public void Execute(global::Melmedex.Core.Commands.IFullContext context)
        {
            // Checked before anything else, so if it throws, no entity is fetched, nothing is
            // started, and no value is pushed.
            CoreAddin.ThrowExceptionIfAqwaEditorBusy(context, Container);
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // Fetches the AqwaSetup entity of Container through the data source helper before any
            // container lookup or AQWA start.
            dataSourceHelper.GetEntity(Container, "AqwaSetup");
            // The system reference found here scopes all four lookups below, so the model,
            // solution and results containers belong to the same system as the setup container.
            global::Melmedex.Core.DataModel.DataReference systemReference = Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference((global::Melmedex.Core.Commands.IProtectedContext)context, Container);
            // Lookups use exact container type strings, and the setup string must match the one
            // ValidateArguments checks.
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, systemReference);
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference setupItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemReference);
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference solutionItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, systemReference);
            global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference resultsItem = Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, systemReference);
            // Blocks until the smart editor command for Container completes, so the AQWA start
            // never runs alongside it.
            SmartEditorStartInvoker.InvokeAndWait(context, Container);
            // The connection is made through modelItem, not through the setup container that was
            // passed in.
            CoreAddin.StartAndConnectToAQWA(context, modelItem);

            // Values are pushed one container at a time, in model, setup, solution, results order,
            // each call returning before the next begins.
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, modelItem, false);
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, setupItem, false);
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, solutionItem, false);
            Commands.HelperClasses.ParameterHelper.PushChangedParameterValuesToAQWA(context, resultsItem, false);
            // The state request goes to setupItem, the setup container found under the system, not
            // directly to Container.
            SendStateRequest.InvokeAndWait(context, setupItem);
        }
        /// <summary>
        /// Validates the arguments of the command.
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public void ValidateArguments(global::Melmedex.Core.Commands.IFullContext context)
        {
			string containerType = context.Project.GetContainerType(Container);
            // String.Equals(string) is ordinal and case-sensitive, so only the exact setup type
            // passes, and model, solution and results containers are rejected.
            if (!containerType.Equals("Melmedex.AQWA.CoreAddin:AqwaSetup"))
            {
                throw new global::System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        /// <summary>
        /// Returns true only when the dictionary has an entry for the upstream entity's type and
        /// that entry's list contains connection.Container. For example, with a key "T" mapped to a
        /// list holding container C, a connection whose upstream type is "T" and whose container is
        /// C gives true. A missing key gives false. The ContainsKey test runs first, so the indexer
        /// never throws KeyNotFoundException.
        /// </summary>
        private bool ContainerInModifiedList(global::Melmedex.AQWA.DataModel.Connection connection, 
            global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> modifiedUpstreamContainers)
        {
            return modifiedUpstreamContainers.ContainsKey(connection.UpstreamEntity.Type) && modifiedUpstreamContainers[connection.UpstreamEntity.Type].Contains(connection.Container);
        }

        /// <summary>
        /// Builds a new command, sets Container and returns the CommandAsyncResult immediately,
        /// leaving any waiting to the caller.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Sends a fresh configuration with WillBeWaitedFor true and blocks on Wait() until the
        /// command completes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Passes progressMonitor to the context together with the command. No configuration is
        /// created and there is no wait.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Like the plain blocking overload, with progressMonitor also placed on the new
        /// configuration.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            // The wait flag is set on the object returned by Clone(), leaving the caller's
            // configuration reference as it was.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Overloads with no context argument go through CurrentContext.AsCommandContext.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Leaves Container unset and the argument list uncreated, so _SpecifiedArguments_ is null
        /// until SetContainer runs.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetupCommand Create()
        {
            return new RefreshSetupCommand();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetupCommand Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupCommand command = new RefreshSetupCommand();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Assigns Container and appends "Container" to the argument list on every call, so
        /// repeated calls produce duplicate entries. It returns this for chaining after Create().
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetupCommand SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Blocks on this existing instance without building an InvokeConfiguration, so
        /// WillBeWaitedFor is not set here.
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
        /// These instance overloads take the progress monitor first and the context second, the
        /// opposite of the static ones.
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
        /// Reads return the backing list or null. Writes copy the sequence into a new list, and
        /// assigning null makes the List constructor throw ArgumentNullException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new global::System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// An empty name yields the class summary and "Container" yields the parameter text. Any
        /// other name, including a different casing, yields null, and a null name throws
        /// NullReferenceException at the Length check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Refresh upstream data for the AQWA Setup.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Setup container to refresh.";
            }
            return null;
        }

        /// <summary>
        /// Creates the backing list lazily on first use, so SetContainer can append without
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
