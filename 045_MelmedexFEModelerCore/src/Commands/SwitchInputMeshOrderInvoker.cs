namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    
    /// <summary>
    /// Invoker for the SwitchInputMeshOrder command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SwitchInputMeshOrderInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "SwitchInputMeshOrder";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="InputFile">First input file to switch places with.</param>
        /// <param name="OtherInputFile">Second input file to switch places with.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference InputFile, Melmedex.Core.DataModel.DataReference OtherInputFile)
        {
            SwitchInputMeshOrderInvoker invoker = new SwitchInputMeshOrderInvoker();
            invoker.SetInputFile(InputFile);
            invoker.SetOtherInputFile(OtherInputFile);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="InputFile">First input file to switch places with.</param>
        /// <param name="OtherInputFile">Second input file to switch places with.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference InputFile, Melmedex.Core.DataModel.DataReference OtherInputFile)
        {
            SwitchInputMeshOrderInvoker invoker = new SwitchInputMeshOrderInvoker();
            invoker.SetInputFile(InputFile);
            invoker.SetOtherInputFile(OtherInputFile);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static SwitchInputMeshOrderInvoker Create()
        {
            return new SwitchInputMeshOrderInvoker();
        }

        /// <summary>
        /// Set the InputFile argument.
        /// </summary>
        /// <param name="InputFile">First input file to switch places with.</param>
        /// <returns>This.</returns>
        public SwitchInputMeshOrderInvoker SetInputFile(Melmedex.Core.DataModel.DataReference InputFile)
        {
            _args["InputFile"] = InputFile;
            return this;
        }

        /// <summary>
        /// Set the OtherInputFile argument.
        /// </summary>
        /// <param name="OtherInputFile">Second input file to switch places with.</param>
        /// <returns>This.</returns>
        public SwitchInputMeshOrderInvoker SetOtherInputFile(Melmedex.Core.DataModel.DataReference OtherInputFile)
        {
            _args["OtherInputFile"] = OtherInputFile;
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
