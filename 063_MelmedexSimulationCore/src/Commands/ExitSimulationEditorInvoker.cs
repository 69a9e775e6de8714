namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// ExitSimulationEditor Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitSimulationEditorInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ExitSimulationEditor";

        /// <summary>
        /// Invoke the ExitSimulationEditor method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool SaveDatabase)
        {
            // Every parameter is set before dispatch, so the host always receives both keys.
            ExitSimulationEditorInvoker handler = new ExitSimulationEditorInvoker();
            handler.SetContainer(Container);
            // The flag is boxed into the dictionary; false is stored explicitly rather than left
            // absent.
            handler.SetSaveDatabase(SaveDatabase);
            return context.InvokeAsync(ExitSimulationEditorInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ExitSimulationEditor method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool SaveDatabase)
        {
            ExitSimulationEditorInvoker handler = new ExitSimulationEditorInvoker();
            handler.SetContainer(Container);
            handler.SetSaveDatabase(SaveDatabase);
            // Blocks until the editor exit, including any save the flag requests, has finished.
            context.InvokeAsync(ExitSimulationEditorInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ExitSimulationEditorInvoker Create()
        {
            return new ExitSimulationEditorInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Container.
        /// </summary>
        public ExitSimulationEditorInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // The key must match the host parameter name; renaming it breaks argument binding.
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for SaveDatabase.
        /// </summary>
        public ExitSimulationEditorInvoker SetSaveDatabase(bool SaveDatabase)
        {
            // A value set here replaces an earlier SaveDatabase value on this invoker.
            _args["SaveDatabase"] = SaveDatabase;
            return this;
        }

        /// <summary>
        /// Invokes the ExitSimulationEditor method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Fails to supply a parameter that was never set; the static overloads always set
            // both.
            context.InvokeAsync(ExitSimulationEditorInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ExitSimulationEditor method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns at once; use the result to wait or to check completion.
            return context.InvokeAsync(ExitSimulationEditorInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ExitSimulationEditorInvoker() {}

            /// <summary>
            /// Arguments for calling ExitSimulationEditor. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
