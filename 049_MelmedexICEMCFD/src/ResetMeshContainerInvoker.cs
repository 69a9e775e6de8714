namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for ResetMeshContainer.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetMeshContainerInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "ResetMeshContainer";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            ResetMeshContainerInvoker invoker = new ResetMeshContainerInvoker();
            invoker.SetContainer(Container);

            return context.InvokeAsync(ResetMeshContainerInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ResetMeshContainerInvoker invoker = new ResetMeshContainerInvoker();
            invoker.SetContainer(Container);

            context.InvokeAsync(ResetMeshContainerInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// ResetMeshContainerInvoker constructor.
        /// </summary>
        public ResetMeshContainerInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static ResetMeshContainerInvoker Create()
        {
            return new ResetMeshContainerInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public ResetMeshContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
