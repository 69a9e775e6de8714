using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.AUTODYN.DataModel;
using System.CodeDom.Compiler;
using SchematicState = Melmedex.ProjectSchematic.State;



namespace Melmedex.AUTODYN.Commands
{
    [Query("GetAnalysisStatus", Namespace = "Autodyn", DeprecatedAlias = "GetResultsStatus")]
    public class GetResultsStatus : IQuery
    {
        /// <summary>
        /// The Workbench reference to the component that the
        /// state is required from.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The current state of the component.
        /// </summary>
        /// <remarks>
        /// It is advised that this argument is not explicitly provided.
        /// </remarks>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<Melmedex.ProjectSchematic.Queries.ComponentState> State;

        /// <summary>
        /// The default Workbench state for the component.
        /// </summary>
        /// <remarks>
        /// It is advised that this argument is not explicitly provided.
        /// </remarks>
        [Parameter(IsOptional = true)]
        public System.Collections.Generic.Dictionary<string, object> DefaultState;

        /// <summary>
        /// Distinguishes the implicit constructor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;


        /// <summary>
        /// Tracks user specified arguments.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        System.Collections.Generic.List<string> _argumentsList_;


        /// <summary>
        /// The action for this command.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            if (State != null)
            {
                Utilities.GetResultsDataObjectFromContainerRef(context.Project, Container);

                DataContainerReference solutionCellRef = Utilities.GetMatchingSolutionCell(context, Container);

                AUTODYNSolutionDataObject solDataObj = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, solutionCellRef);

                State pDefaultState = DefaultState != null ? (State)DefaultState["State"] : SchematicState.NoData;
                ComponentState componentState = new ComponentState(pDefaultState, "");
                ComponentState solverState = new ComponentState();
                ComponentState dispState = new ComponentState();

                // Get the current state of the results and solver
                dispState.State = Addin.GetCellState(context, 2, Container);
                solverState.State = Addin.GetCellState(context, 1, solutionCellRef);

                switch (pDefaultState)
                {
                    case SchematicState.Solved:
                        componentState.State = SchematicState.RefreshRequired;
                        Addin.SetSolutionState(context, SolutionStateType.eResultsState, SchematicState.RefreshRequired, Container);
                        break;

                    case SchematicState.Refreshed:
                        if (!ConnectedToSimulation(context))
                        {
                            if (solverState.State == SchematicState.UpToDate
                                || solverState.State == SchematicState.Refreshed)
                            {
                                if (dispState.State == SchematicState.NeedsAttention)
                                {
                                    componentState.State = dispState.State;
                                    Addin.SetSolutionState(context, SolutionStateType.eResultsState, componentState.State, Container);
                                }
                            }
                            else if (solverState.State == SchematicState.NotSolved)
                            {
                                if (dispState.State == SchematicState.NeedsAttention
                                    || dispState.State == SchematicState.UpToDate)
                                {
                                    componentState.State = SchematicState.UpToDate;
                                    Addin.SetSolutionState(context, SolutionStateType.eResultsState, componentState.State, Container);
                                }
                            }
                        }
                        break;

                    case SchematicState.NotSolved:
                        // Sets the component state to the actual solution generation state if necessary.
                        if (dispState.State != SchematicState.NotSolved)
                        {
                            // In case of BatchRunner, do not enable Solution entry. Hence sets the state to NotSolved.
                            if (solDataObj.bWasBatchRunner)
                            {
                                componentState.State = SchematicState.NotSolved;
                            }
                            else
                            {
                                componentState.State = dispState.State;
                            }
                            Addin.SetSolutionState(context, SolutionStateType.eResultsState, componentState.State, Container);
                        }
                        // If file has been updated then component state is UpToDate.
                        if (solDataObj.bFileChanged)
                        {
                            componentState.State = SchematicState.UpToDate;
                            Addin.SetSolutionState(context, SolutionStateType.eResultsState, componentState.State, Container);
                        }
                        break;
                    case SchematicState.RefreshRequired:
                        break;

                    case SchematicState.NeedsAttention:
                        break;
                }

                State.Set(componentState);
            }
        }

        /// <summary>
        /// Gets the sources connected to the component.
        /// </summary>
        /// <returns>True or false analysis is connected to simulation</returns>
        private bool ConnectedToSimulation(IQueryContext context)
        {
            // Gets a dictionary of containers connected to the reference container,
            // keyed by slot type.
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
            // Query to see if attached to either a Mechanical setup or a simulation generated mesh.
            if (sources.ContainsKey("MechanicalSetup") || sources.ContainsKey("SimulationGeneratedMesh"))
            {
                return true;
            }
            return false;
        }

            /// <summary>
            /// Invoke the command asynchronously.
            /// </summary>
            /// <returns>Output of State for this part is set these values</returns>
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            ((IQueryContext)context).InvokeAsync(command);

            return output_State;
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            ((IQueryContext)context).InvokeAsync(invokeConfiguration, command).Wait();
            return output_State.Get();
        }

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            ((IQueryContext)context).InvokeAsync(progressMonitor, command);

            return output_State;
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            ((IQueryContext)context).InvokeAsync(invokeConfiguration, command).Wait();
            return output_State.Get();
        }

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            ((IQueryContext)context).InvokeAsync(invokeConfiguration, command);

            return output_State;
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            ((IQueryContext)context).InvokeAsync(invokeConfiguration, command).Wait();
            return output_State.Get();
        }
        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component that the
        /// state is required from.</param>
        /// <param name="DefaultState">The default Workbench state for the component.</param>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);

            return output_State;
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component that the
        /// state is required from.</param>
        /// <param name="DefaultState">The default Workbench state for the component.</param>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output_State.Get();
        }

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <param name="Container">The Workbench reference to the component that the
        /// state is required from.</param>
        /// <param name="DefaultState">The default Workbench state for the component.</param>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);

            return output_State;
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <param name="Container">The Workbench reference to the component that the
        /// state is required from.</param>
        /// <param name="DefaultState">The default Workbench state for the component.</param>
        /// <returns>Output of State for this part is set these values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();

            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);

            command.SetDefaultState(DefaultState);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output_State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetResultsStatus Create()
        {
            return new GetResultsStatus();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetResultsStatus Create(DataContainerReference Container)
        {
            var command = new GetResultsStatus();
            command.SetContainer(Container);

            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetResultsStatus Create(DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var command = new GetResultsStatus();
            command.SetContainer(Container);

            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(output_State);
            command.SetDefaultState(DefaultState);

            return command;
        }

        /// <summary>
        /// Sets the value for this argument.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component that the
        /// state is required from.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResultsStatus SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;

            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the output for this argument.
        /// </summary>
        /// <param name="State">The current state of the component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResultsStatus SetState(Output<Melmedex.ProjectSchematic.Queries.ComponentState> new_State)
        {
            this.State = new_State;

            _arguments_.Add("State");
            return this;
        }

        /// <summary>
        /// Sets the value for this argument.
        /// </summary>
        /// <param name="DefaultState">The default Workbench state for the component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResultsStatus SetDefaultState(System.Collections.Generic.Dictionary<string, object> new_DefaultState)
        {
            this.DefaultState = new_DefaultState;

            _arguments_.Add("DefaultState");
            return this;
        }

        /// <summary>
        /// Invokes the query and waits for completion. This method
        /// should not be called on its output.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(this).Wait();

            return State.Get();
        }

        /// <summary>
        /// Invokes the query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }

            context.InvokeAsync(this);

            return State;
        }

        /// <summary>
        /// Invokes the query and waits for completion. This method
        /// should not be called on its output.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();

            return State.Get();
        }

        /// <summary>
        /// Invokes the query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }

            context.InvokeAsync(progressMonitor, this);

            return State;
        }

        /// <summary>
        /// Gets and sets the list of the user specified arguments
        /// that were explicitly set.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Provides a way to get the documentation for an
        /// argument.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == (0))
                return "<summary>\r\n Get's the current state of the analysis component.\r\n </summary>";
            if (paramName == "Container")
                return "The Workbench reference to the component that the\r\n state is required from.";
            if (paramName == "State")
                return @"The current state of the component.";
            if (paramName == "DefaultState")
                return @"The default Workbench state for the component.";
            
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
