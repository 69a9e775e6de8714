namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using System;
    
    /// <summary>
    /// Invoker for the CreateSetupContainer command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSetupContainerInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "CreateSetupContainer";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Name">User visible name to be assigned to this container.</param>
        /// <param name="CreatedContainer">Created data container.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupContainerInvoker invoker = new CreateSetupContainerInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateSetupContainerInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Name">User visible name to be assigned to this container.</param>
        /// <param name="CreatedContainer">Created data container.</param>
        public static void InvokeAndWait(IProtectedContext context, System.String Name, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupContainerInvoker invoker = new CreateSetupContainerInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateSetupContainerInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static CreateSetupContainerInvoker Create()
        {
            return new CreateSetupContainerInvoker();
        }

        /// <summary>
        /// Set the Name argument.
        /// </summary>
        /// <param name="Name">User visible name to be assigned to this container.</param>
        /// <returns>This.</returns>
        public CreateSetupContainerInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// Set the CreatedContainer argument.
        /// </summary>
        /// <param name="CreatedContainer">Created data container.</param>
        /// <returns>This.</returns>
        public CreateSetupContainerInvoker SetCreatedContainer(Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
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
