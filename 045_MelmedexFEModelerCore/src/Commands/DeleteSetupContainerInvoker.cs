namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    
    /// <summary>
    /// Invoker for the DeleteSetupContainer command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteSetupContainerInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "DeleteSetupContainer";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The setup container to remove.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            DeleteSetupContainerInvoker invoker = new DeleteSetupContainerInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The setup container to remove.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            DeleteSetupContainerInvoker invoker = new DeleteSetupContainerInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static DeleteSetupContainerInvoker Create()
        {
            return new DeleteSetupContainerInvoker();
        }

        /// <summary>
        /// Set the Container argument.
        /// </summary>
        /// <param name="Container">The setup container to remove.</param>
        /// <returns>This.</returns>
        public DeleteSetupContainerInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Invoke and wait.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke and get the awaitable.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
