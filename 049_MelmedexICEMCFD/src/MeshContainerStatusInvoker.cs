namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// Invoker for MeshContainerStatus.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class MeshContainerStatusInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "MeshContainerStatus";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            MeshContainerStatusInvoker invoker = new MeshContainerStatusInvoker();
            invoker.SetContainer(Container);

            var State = new Output<ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState(DefaultState);

            context.InvokeAsync(MeshContainerStatusInvoker.Name, invoker._args);

            return State;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            MeshContainerStatusInvoker invoker = new MeshContainerStatusInvoker();
            invoker.SetContainer(Container);

            var State = new Output<ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState(DefaultState);

            context.InvokeAsync(MeshContainerStatusInvoker.Name, invoker._args).Wait();

            return State.Get();
        }

        /// <summary>
        /// MeshContainerStatusInvoker constructor.
        /// </summary>
        public MeshContainerStatusInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static MeshContainerStatusInvoker Create()
        {
            return new MeshContainerStatusInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public MeshContainerStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set State.
        /// </summary>
        public MeshContainerStatusInvoker SetState(object State)
        {
            _args[@"State"] = State;
            return this;
        }

        /// <summary>
        /// Set DefaultState.
        /// </summary>
        public MeshContainerStatusInvoker SetDefaultState(object DefaultState)
        {
            _args[@"DefaultState"] = DefaultState;
            return this;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
