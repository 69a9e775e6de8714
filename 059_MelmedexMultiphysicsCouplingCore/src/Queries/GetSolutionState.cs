using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;
using SC = Melmedex.ProjectSchematic;
using Utilities = Melmedex.Utilities;
using Dat = Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.MultiphysicsCoupling.Wrappers;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    ///  Used to tell the framework what the current state of the component is. This can be used to override the framework supplied state in special circumstances
    /// </summary>
    [Query("GetSolutionState", Namespace = "MultiphysicsCoupling",
    Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Protected)]
    public class GetSolutionState : IQuery
    {
        /// <summary>
        /// The container the query will operate on
        /// </summary>
        [Parameter]
        public Dat::ProjectSystem.DataContainerReference Container;
        /// <summary>
        /// Upon completion of the query, the new state of the cell
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<SC::Queries.ComponentState> State;
        /// <summary>
        /// The state of the cell currently known by the project schematic
        /// </summary>
        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;

        public void Execute(IQueryContext context)
        {
            var outputState = (Melmedex.ProjectSchematic.State)DefaultState["State"];
            if (outputState == Melmedex.ProjectSchematic.State.Updated)
            {
                // now check the state of the process.
                var cont = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(Container, SCConstants.MagicKey);
                if (cont != null)
                {
                    var solutionState = Melmedex.Utilities.ListOperations.GetSingleItem(cont.GetDataObjectsByType<DataModel.DataObjects.SolutionConnectionsDataObject>());
                    if (solutionState != null)
                    {
                        if (solutionState.ShutdownCode == 0)
                        {
                            State.Set(new SC.Queries.ComponentState(Melmedex.ProjectSchematic.State.DirtyNeedsInputs,
                                Addin.GetQuickHelperId(Container.BaseName, Melmedex.ProjectSchematic.State.DirtyNeedsInputs)));
                            return;
                        }
                        else if (solutionState.ShutdownCode == 2)
                        {
                            State.Set(new SC.Queries.ComponentState(Melmedex.ProjectSchematic.State.Failed,
                                Addin.GetQuickHelperId(Container.BaseName, Melmedex.ProjectSchematic.State.Failed)));
                            return;
                        }
                    }
                }
            }
            State.Set(new SC.Queries.ComponentState(outputState,
                Addin.GetQuickHelperId(Container.BaseName, outputState)));
        }

        #region Generated Code

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            IQueryContext context,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        context.InvokeAsync(query);
        return output_State; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            IQueryContext context,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        var config = new InvokeConfiguration();
        config.WillBeWaitedFor = true;

        context.InvokeAsync(config, query).Wait();

        return output_State.Get(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        context.InvokeAsync(progressMonitor, query);
        return output_State; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        var config = new InvokeConfiguration();
        config.WillBeWaitedFor = true;
        config.ProgressMonitor = progressMonitor;

        context.InvokeAsync(config, query).Wait();

        return output_State.Get(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        context.InvokeAsync(invokeConfiguration, query);
        return output_State; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;

        context.InvokeAsync(invokeConfiguration, query).Wait();

        return output_State.Get(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        CurrentContext.AsQueryContext.InvokeAsync(query);
        return output_State; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        var config = new InvokeConfiguration();
        config.WillBeWaitedFor = true;

        CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();

        return output_State.Get(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            InvokeConfiguration invokeConfiguration,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        return output_State; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            InvokeConfiguration invokeConfiguration,
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
        GetSolutionState query = new GetSolutionState();
        query.SetContainer(Container);
        var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
        query.SetState(output_State);
        query.SetDefaultState(DefaultState);

        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;

        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();

        return output_State.Get(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionState Create() {
            return new GetSolutionState(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionState Create(
            Dat::ProjectSystem.DataContainerReference Container) {
            var query = new GetSolutionState();
            query.SetContainer(Container);
            return query; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionState Create(
            Dat::ProjectSystem.DataContainerReference Container,
            Dictionary<string, object> DefaultState) {
            var query = new GetSolutionState();
            query.SetContainer(Container);
            var output_State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            query.SetState(output_State);
            query.SetDefaultState(DefaultState);
            return query; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionState SetContainer(Dat::ProjectSystem.DataContainerReference new_Container) {
        Container = new_Container;
        _arguments_.Add("Container");
        return this; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionState SetState(Output<Melmedex.ProjectSchematic.Queries.ComponentState> new_State) {
        State = new_State;
        _arguments_.Add("State");
        return this; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionState SetDefaultState(Dictionary<string, object> new_DefaultState) {
        DefaultState = new_DefaultState;
        _arguments_.Add("DefaultState");
        return this; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            IQueryContext context) {
            if (State == null) {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(this).Wait();
            return State.Get(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            IQueryContext context) {
            if (State == null) {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(this);
            return State; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            IQueryContext context) {
            if (State == null) {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return State.Get(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            IQueryContext context) {
            if (State == null) {
                SetState(new Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this);
            return State; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return "<summary>\r\n Used to tell the framework what the current state of the component is. This can be used to override the framework supplied state in special circumstances\r\n </summary>";
            }
            else
            switch(paramName) {
            case "Container":
                return "The container the query will operate on";
                case "State":
                return "Upon completion of the query, the new state of the cell";
                case "DefaultState":
                return "The state of the cell currently known by the project schematic";
            }
            return null; }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get { 
                if (_argumentsList_ == null) {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_; }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #endregion
    }
}
