namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for Update.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "Update";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            UpdateInvoker invoker = new UpdateInvoker();
            invoker.SetContainer(Container);

            return context.InvokeAsync(UpdateInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            UpdateInvoker invoker = new UpdateInvoker();
            invoker.SetContainer(Container);

            context.InvokeAsync(UpdateInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// UpdateInvoker constructor.
        /// </summary>
        public UpdateInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static UpdateInvoker Create()
        {
            return new UpdateInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public UpdateInvoker SetContainer(DataContainerReference Container)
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
