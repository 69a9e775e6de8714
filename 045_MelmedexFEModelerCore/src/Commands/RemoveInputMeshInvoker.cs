namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;

    /// <summary>
    /// Invoker for the RemoveInputMesh command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveInputMeshInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "RemoveInputMesh";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="InputMesh">The upstream input mesh data reference.</param>
        /// <param name="LooseRemoval">True if removing mesh in silent manner.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference InputMesh, bool LooseRemoval)
        {
            RemoveInputMeshInvoker invoker = new RemoveInputMeshInvoker();
            invoker.SetInputMesh(InputMesh);
            invoker.SetLooseRemoval(LooseRemoval);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="InputMesh">The upstream input mesh data reference.</param>
        /// <param name="LooseRemoval">True if removing mesh in silent manner.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference InputMesh, bool LooseRemoval)
        {
            RemoveInputMeshInvoker invoker = new RemoveInputMeshInvoker();
            invoker.SetInputMesh(InputMesh);
            invoker.SetLooseRemoval(LooseRemoval);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static RemoveInputMeshInvoker Create()
        {
            return new RemoveInputMeshInvoker();
        }

        /// <summary>
        /// Set the InputMesh argument.
        /// </summary>
        /// <param name="InputMesh">The upstream input mesh data reference.</param>
        /// <returns>This.</returns>
        public RemoveInputMeshInvoker SetInputMesh(Melmedex.Core.DataModel.DataReference InputMesh)
        {
            _args["InputMesh"] = InputMesh;
            return this;
        }

        /// <summary>
        /// Set the LooseRemoval argument.
        /// </summary>
        /// <param name="LooseRemoval">True if removing mesh in silent manner.</param>
        /// <returns>This.</returns>
        public RemoveInputMeshInvoker SetLooseRemoval(bool LooseRemoval)
        {
            _args["LooseRemoval"] = LooseRemoval;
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
