namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for Delete.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "Delete";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            DeleteInvoker invoker = new DeleteInvoker();
            invoker.SetContainer(Container);

            return context.InvokeAsync(DeleteInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            DeleteInvoker invoker = new DeleteInvoker();
            invoker.SetContainer(Container);

            context.InvokeAsync(DeleteInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// DeleteInvoker constructor.
        /// </summary>
        public DeleteInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static DeleteInvoker Create()
        {
            return new DeleteInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public DeleteInvoker SetContainer(DataContainerReference Container)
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
