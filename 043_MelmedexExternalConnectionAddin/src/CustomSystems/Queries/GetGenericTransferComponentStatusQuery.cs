using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    /// <summary>
    /// This Query gets the Generic Transfer Component status.
    /// </summary>
    [Query("GetGenericTransferComponentStatus")]
    public class GetGenericTransferComponentStatusQuery : IQuery
    {
        /// <summary>
        /// The component's container reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The default state.
        /// </summary>
        [Parameter(IsOptional = true)]
        public ComponentState DefaultState;
        /// <summary>
        /// The component's current state
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        /// <summary>
        /// Query execution method.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        public void Execute(IQueryContext context)
        {
            bool requiresEdit = true;
            ProjectSchematic.State temp = this.DefaultState != null ? this.DefaultState.State : default(ProjectSchematic.State);

            using (((IReadLockContainer)context).ContainerReadLock(this.Container))
            {
                DataReference fileReference = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(this.Container, Constants.ExternalConnectionRefType));

                string configFile = context.Project.GetProperty(fileReference, "ConfigFile") as string;
                if (!string.IsNullOrEmpty(configFile))
                {
                    requiresEdit = false;
                }
            }

            if (requiresEdit)
                temp = ProjectSchematic.State.Edit;

            Output.SetIfNotNull(State, new ComponentState(temp, GetQuickHelpText(new ComponentState(temp, ""))));
        }

        internal static string GetQuickHelpText(ComponentState state)
        {
            string quickHelpText = "";

            switch (state.State)
            {
                case ProjectSchematic.State.UpToDate:
                    quickHelpText = "<p>All output data has been generated.</p>";
                    break;
                case ProjectSchematic.State.NeedsToBeFilled:
                    quickHelpText = "Input data is missing.";
                    break;
                case ProjectSchematic.State.Modified:
                    quickHelpText = "Input data has been modified.";
                    break;
                case ProjectSchematic.State.NeedsToBeRefreshed:
                    quickHelpText = "Input data has been modified.";
                    break;
                case ProjectSchematic.State.Interrupted:
                    quickHelpText = "Processing has been interrupted.";
                    break;
                case ProjectSchematic.State.Error:
                    quickHelpText = "Error.";
                    break;
                case ProjectSchematic.State.NeedsToBeSynced:
                    quickHelpText = "Input changes are pending.";
                    break;
                case ProjectSchematic.State.RefreshedButNotAllOutputsGenerated:
                    quickHelpText = "Exposed output data has not been fully generated.";
                    break;
                case ProjectSchematic.State.Edit:
                    quickHelpText = "Edit required.";
                    break;
                case ProjectSchematic.State.Inactive:
                    quickHelpText = "Disabled.";
                    break;
                default:
                    quickHelpText = "indeterminate.";
                    break;
            }

            return quickHelpText;
        }

        /// <summary>
        /// Method to invoke query asynchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>An <see cref="Output{T}"/> that can be queried for the result later on</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);
            context.InvokeAsync(_qry_);
            return _ret_;
        }

        /// <summary>
        /// Method to invoke query synchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>The result of this method</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);

            var _config_ = new InvokeConfiguration();
            _config_.WillBeWaitedFor = true;
            context.InvokeAsync(_config_, _qry_).Wait();
            return _ret_.Get();
        }

        /// <summary>
        /// Method to invoke query asynchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <param name="progressMonitor">The Progress Monitor to show to the user and provide progress notifications to</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>An <see cref="Output{T}"/> that can be queried for the result later on</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);
            context.InvokeAsync(progressMonitor, _qry_);
            return _ret_;
        }

        /// <summary>
        /// Method to invoke query synchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <param name="progressMonitor">The Progress Monitor to show to the user and provide progress notifications to</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>The result of this method</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);

            var _config_ = new InvokeConfiguration();
            _config_.WillBeWaitedFor = true;
            _config_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_config_, _qry_).Wait();
            return _ret_.Get();
        }

        /// <summary>
        /// Method to invoke query asynchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <param name="invokeConfiguration">The InvokeConfiguration to use</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>An <see cref="Output{T}"/> that can be queried for the result later on</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);
            context.InvokeAsync(invokeConfiguration, _qry_);
            return _ret_;
        }

        /// <summary>
        /// Method to invoke query synchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <param name="invokeConfiguration">The InvokeConfiguration to use</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>The result of this method</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _qry_).Wait();
            return _ret_.Get();
        }

        /// <summary>
        /// Method to invoke query asynchronously, using the query context from the current execution scope.
        /// </summary>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>An <see cref="Output{T}"/> that can be queried for the result later on</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);
            CurrentContext.AsQueryContext.InvokeAsync(_qry_);
            return _ret_;
        }

        /// <summary>
        /// Method to invoke query synchronously, using the query context from the current execution scope.
        /// </summary>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>The result of this method</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);

            var _config_ = new InvokeConfiguration();
            _config_.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(_config_, _qry_).Wait();
            return _ret_.Get();
        }

        /// <summary>
        /// Method to invoke query asynchronously, using the query context from the current execution scope.
        /// </summary>
        /// <param name="invokeConfiguration">The InvokeConfiguration to use</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>An <see cref="Output{T}"/> that can be queried for the result later on</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _qry_);
            return _ret_;
        }

        /// <summary>
        /// Method to invoke query synchronously, using the query context from the current execution scope.
        /// </summary>
        /// <param name="invokeConfiguration">The InvokeConfiguration to use</param>
        /// <param name="Container">The component's container reference</param>
        /// <param name="DefaultState">The default state.</param>
        /// <returns>The result of this method</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _qry_).Wait();
            return _ret_.Get();
        }

        /// <summary>
        /// Factory method (parameter-less)
        /// </summary>
        /// <returns>A new object</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGenericTransferComponentStatusQuery Create()
        {
            return new GetGenericTransferComponentStatusQuery();
        }

        /// <summary>
        /// Factory method (parameters set)
        /// </summary>
        /// <param name="Container">sets the <see cref="Container"/></param>
        /// <returns>A new object</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGenericTransferComponentStatusQuery Create(DataContainerReference Container)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            return _qry_;
        }

        /// <summary>
        /// Factory method (parameters set)
        /// </summary>
        /// <param name="Container">sets the <see cref="Container"/></param>
        /// <param name="DefaultState">sets the <see cref="DefaultState"/></param>
        /// <returns>A new object</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGenericTransferComponentStatusQuery Create(DataContainerReference Container, ComponentState DefaultState)
        {
            var _qry_ = new GetGenericTransferComponentStatusQuery();
            _qry_.SetContainer(Container);
            _qry_.SetDefaultState(DefaultState);
            var _ret_ = new Output<ComponentState>();
            _qry_.SetState(_ret_);
            return _qry_;
        }

        /// <summary>
        /// Setter method for the Container property.
        /// </summary>
        /// <param name="new_Container">The new value for the Container property</param>
        /// <returns>This command</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGenericTransferComponentStatusQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Setter method for the DefaultState property.
        /// </summary>
        /// <param name="new_DefaultState">The new value for the DefaultState property</param>
        /// <returns>This command</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGenericTransferComponentStatusQuery SetDefaultState(ComponentState new_DefaultState)
        {
            DefaultState = new_DefaultState;
            _arguments_.Add("DefaultState");
            return this;
        }

        /// <summary>
        /// Setter method for the State property.
        /// </summary>
        /// <param name="new_State">The new value for the State property</param>
        /// <returns>This command</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGenericTransferComponentStatusQuery SetState(Output<ComponentState> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }

        /// <summary>
        /// Method to invoke command synchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <returns>The result of this method</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ComponentState InvokeAndWait(IQueryContext context)
        {
            if (this.State == null) SetState(new Output<ComponentState>());
            context.InvokeAsync(this).Wait();
            return State.Get();
        }

        /// <summary>
        /// Method to invoke query asynchronously.
        /// </summary>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <returns>An <see cref="Output{T}"/> that can be queried for the result later on</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ComponentState> InvokeAsync(IQueryContext context)
        {
            if (this.State == null) SetState(new Output<ComponentState>());
            context.InvokeAsync(this);
            return this.State;
        }

        /// <summary>
        /// Method to invoke query synchronously.
        /// </summary>
        /// <param name="progressMonitor">The Progress Monitor to show to the user and provide progress notifications to</param>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <returns>The result of this method</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.State == null) SetState(new Output<ComponentState>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return State.Get();
        }

        /// <summary>
        /// Method to invoke query asynchronously.
        /// </summary>
        /// <param name="progressMonitor">The Progress Monitor to show to the user and provide progress notifications to</param>
        /// <param name="context">Context in which the command is executed.Allows access to the Project data and scripting API's.</param>
        /// <returns>An <see cref="Output{T}"/> that can be queried for the result later on</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.State == null) SetState(new Output<ComponentState>());
            context.InvokeAsync(progressMonitor, this);
            return this.State;
        }

        /// <summary>
        /// The names of the arguments that have been set.
        /// You can pass this to other queries as argument invocation list.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Method to obtain documentation of parameters.
        /// </summary>
        /// <param name="paramName">Name of parameter whose documentation is required. Empty requests the documentation for the query.</param>
        /// <returns>Documentation text in XML format</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) { return "<summary>\r\n This query returns the status of the component.\r\n </summary>"; }

            if (paramName == "Container") return "The component's container reference";
            if (paramName == "DefaultState") return "The default state.";
            if (paramName == "State") return "The component's current state";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
        /// <summary>
        /// Marker used for internal purposes only.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        /// <summary>
        /// Variable used for internal purposes only.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
    }
}
