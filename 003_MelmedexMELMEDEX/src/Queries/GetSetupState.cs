using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MELMEDEX.Queries
{
    using Melmedex.MELMEDEX.DataModel;
    using Melmedex.ProjectSchematic.Queries;

    using MelmedexState = Melmedex.ProjectSchematic.State;


    [Query("GetSetupState", Namespace = "MAPDL", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Stable)]
    public class GetSetupState : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// The container for which to return the state.
        /// </summary>
        [Parameter]
        public DataContainerReference Container { get; set; }

        /// <summary>
        /// The state of the container.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State { get; set; }

        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState { get; set; }

        /// <summary>
        /// Execute the routine and produce output.
        /// </summary>
        /// <param name="context">The execution context.</param>
        public void Execute(IQueryContext context)
        {
            MelmedexState state = default(MelmedexState);
            object defaultStateValue = null;
            bool hasDefaultState = DefaultState != null && DefaultState.TryGetValue("State", out defaultStateValue) && defaultStateValue != null;
            if (hasDefaultState)
            {
                state = (MelmedexState)defaultStateValue;
            }

            DataReference monikerRef = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
            if (monikerRef != null && State != null)
            {
                bool inputFilesExist = false;
                using (context.ContainerReadLock(Container))
                {
                    SetupDataObject setupDataObject = context.Project.Bind<SetupDataObject>(monikerRef);
                    inputFilesExist = setupDataObject.InputFiles.Count > 0;
                }

                if (!inputFilesExist)
                {
                    State.Set(new ComponentState(MelmedexState.RefreshRequired, "wb2qh_ANsetup_ra"));
                    return;
                }

                if (!hasDefaultState)
                {
                    return;
                }

                switch (state)
                {
                    case MelmedexState.FullyDefined:
                        State.Set(new ComponentState(state, "wb2qh_ANsetup_unf"));
                        break;
                    case MelmedexState.Solved:
                        State.Set(new ComponentState(state, "wb2qh_ANsetup_rr"));
                        break;
                    case MelmedexState.RefreshRequired:
                        State.Set(new ComponentState(state, "wb2qh_ANsetup_ra"));
                        break;
                    case MelmedexState.UpToDateWithErrors:
                    case MelmedexState.SolvedWithErrors:
                        State.Set(new ComponentState(state, "wb2qh_ANsetup_ur"));
                        break;
                    case MelmedexState.UpToDate:
                        State.Set(new ComponentState(state, "wb2qh_ANsetup_utd"));
                        break;
                    case MelmedexState.NeedsAttention:
                        State.Set(new ComponentState(state, "wb2qh_ANsetup_icp"));
                        break;
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            context.InvokeAsync(query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            context.InvokeAsync(progressMonitor, query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            context.InvokeAsync(invokeConfiguration, query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = Create(Container, DefaultState);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSetupState Create()
        {
            return new GetSetupState();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSetupState Create(DataContainerReference Container)
        {
            return new GetSetupState().SetContainer(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSetupState Create(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetSetupState query = new GetSetupState();
            query.SetContainer(Container);
            query.SetState(new Output<ComponentState>());
            query.SetDefaultState(DefaultState);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupState SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupState SetState(Output<ComponentState> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupState SetDefaultState(Dictionary<string, object> new_DefaultState)
        {
            DefaultState = new_DefaultState;
            _arguments_.Add("DefaultState");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ComponentState InvokeAndWait(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(this).Wait();
            return State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ComponentState> InvokeAsync(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(this);
            return State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this);
            return State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "<summary>\r\n The container for which to return the state.\r\n </summary>";
            }
            if (paramName == "State")
            {
                return "<summary>\r\n The state of the container.\r\n </summary>";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
    }
}
