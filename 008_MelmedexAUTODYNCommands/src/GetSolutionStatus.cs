using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Utilities;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Determines the Workbench state of a component.
    /// </summary>
    /// <see cref="Melmedex.ProjectSchematic.State"/>
    /// <seealso cref="Melmedex.ProjectSchematic.Queries.ComponentState"/>
    [Query("GetSetupStatus", Namespace = "Autodyn", DeprecatedAlias = "GetSolutionStatus")]
    public class GetSolutionStatus : IQuery
    {
        /// <summary>
        /// Get's the current state of the setup component.
        /// </summary>
        public GetSolutionStatus() { }

        /// <summary>
        /// The Workbench reference to the component that the state is required from.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The current state of the component.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ProjectSchematic.Queries.ComponentState> State;

        /// <summary>
        /// The default Workbench state for the component.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;

        /// <summary>
        /// Performs the operation described by the <see cref="GetSolutionStatus">Query</see>.
        /// </summary>
        /// <param name="context">The current context. 
        /// Commands should never attempt to call Relevance.CurrentContext.</param>
        public void Execute(IQueryContext context)
        {
            if (State == null)
            {
                State = new Output<ProjectSchematic.Queries.ComponentState>();
            }

            // Initialise the return status with the default state
            ProjectSchematic.State state = this.DefaultState != null ? (ProjectSchematic.State)this.DefaultState["State"] : ProjectSchematic.State.NoData;
            ProjectSchematic.Queries.ComponentState status = new ProjectSchematic.Queries.ComponentState(state, string.Empty);

            AUTODYNSolutionDataObject refdata = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);

            bool hasSolutionReference = (!string.IsNullOrEmpty(refdata.FileName) || (refdata.CAERepReference != null));

            if (state == ProjectSchematic.State.UpToDate && !hasSolutionReference)
            {
                // the solution file is no longer available
                status.State = ProjectSchematic.State.NoData; 

            }

            // return status
            State.Set(status);
        }

        /// <summary>
        /// Determines if the system is currently conected to either a simulation or mechanical setup.
        /// </summary>
        /// <param name="context">The context in which our resources are available.</param>
        /// <returns></returns>
        bool ConnectedToSimulation(IQueryContext context)
        { 
            

             ProjectSchematic.SourceContainerDictionary SourceContainers = ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, Container);

             if (SourceContainers.ContainsKey("MechanicalSetup") ||
                 SourceContainers.ContainsKey("SimulationGeneratedMesh"))
             {
                 return true;
             }
        
            return false;
        
        }

        /// <summary>
        /// Determines if the system has had any input that was changed.
        /// </summary>
        /// <param name="context">The context in which our resources are available.</param>
        /// <returns></returns>
        bool IsUpstreamChanged(IQueryContext context)
        {
            Addin.GetUpstreamConnections(context, this.Container);

            DataSourceHelper dsh = new DataSourceHelper(context as IProtectedContext);

            ProjectSchematic.SourceContainerDictionary SourceContainers = ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, Container);

            AUTODYNSolutionDataObject refdata = Utilities.GetSolutionDataObjectFromContainerRef(
                context.Project, this.Container);
            
            foreach (KeyValuePair<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> currentSource in SourceContainers)
            {
               
            
                System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> links;
                links = ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(
                    context, currentSource.Value[0], false);

                ProjectSchematic.Queries.ComponentState upstreamComponentState = ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(context, links[0]);
                
                if (upstreamComponentState.State != ProjectSchematic.State.FullyDefined)
                {
                    // an upstream component has changed, we need to update it
                    return true;
                }
            }

            return false;
        }
        #region || code generated by Melmedex.Core.CodeGeneration Assembly: Melmedex.Core.CodeGeneration, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null ||
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            context.InvokeAsync(cmd);
            return state;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, cmd).Wait();
            return state.Get();

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            context.InvokeAsync(progressMonitor, cmd);
            return state;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, cmd).Wait();
            return state.Get();

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            context.InvokeAsync(invokeConfiguration, cmd);
            return state;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
            return state.Get();

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            CurrentContext.AsQueryContext.InvokeAsync(cmd);
            return state;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProjectSchematic.Queries.ComponentState InvokeAndWait(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, cmd).Wait();
            return state.Get();

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd);
            return state;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProjectSchematic.Queries.ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> state = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(state);
            cmd.SetDefaultState(DefaultState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd).Wait();
            return state.Get();

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionStatus Create()
        {
            return new GetSolutionStatus();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionStatus Create(DataContainerReference Container)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            return cmd;
        }
        /// <summary>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionStatus Create(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSolutionStatus cmd = new GetSolutionStatus();
            cmd.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> State = new Output<ProjectSchematic.Queries.ComponentState>();
            cmd.SetState(State);
            cmd.SetDefaultState(DefaultState);
            return cmd;
        }
        /// <summary>
        /// The Workbench reference to the component that the state is required from.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionStatus SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// The current state of the component.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionStatus SetState(Output<ProjectSchematic.Queries.ComponentState> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }
        /// <summary>
        /// The default Workbench state for the component.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionStatus SetDefaultState(Dictionary<string, object> new_DefaultState)
        {
            DefaultState = new_DefaultState;
            _arguments_.Add("DefaultState");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(this).Wait();
            return State.Get();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(this);
            return State;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ProjectSchematic.Queries.ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return State.Get();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this);
            return State;
        }
        /// <summary>
        /// true if arguments list has been processed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set { _argumentsList_ = new List<string>(value); }
            get { return _argumentsList_; }
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "": return "<summary>\r\n Get's the current state of the setup component.\r\n </summary>";
                case @"Container": return "The Workbench reference to the component that the\r\n state is required from.";
                case @"State": return @"The current state of the component.";
                case @"DefaultState": return @"The default Workbench state for the component.";

            }
            return null;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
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
        #endregion
    }
}
