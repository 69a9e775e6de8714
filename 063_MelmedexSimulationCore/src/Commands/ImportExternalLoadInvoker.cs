namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// ImportExternalLoad Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportExternalLoadInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ImportExternalLoad";

        /// <summary>
        /// Invoke the ImportExternalLoad method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, string FilePath)
        {
            // Each call builds its own argument set for the target setup.
            ImportExternalLoadInvoker handler = new ImportExternalLoadInvoker();
            handler.SetSetup(Setup);
            // The load file path is passed unchanged and is not checked here.
            handler.SetFilePath(FilePath);
            return context.InvokeAsync(ImportExternalLoadInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ImportExternalLoad method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, string FilePath)
        {
            ImportExternalLoadInvoker handler = new ImportExternalLoadInvoker();
            handler.SetSetup(Setup);
            handler.SetFilePath(FilePath);
            // Blocks until the import finishes, so the setup reflects the load once this returns.
            context.InvokeAsync(ImportExternalLoadInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ImportExternalLoadInvoker Create()
        {
            // Returns an empty invoker; set Setup and FilePath first.
            return new ImportExternalLoadInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Setup.
        /// </summary>
        public ImportExternalLoadInvoker SetSetup(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup)
        {
            // The key "Setup" must match the host's parameter name.
            _args["Setup"] = Setup;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for FilePath.
        /// </summary>
        public ImportExternalLoadInvoker SetFilePath(string FilePath)
        {
            // Replaces any path set before.
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Invokes the ImportExternalLoad method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Each call sends the same arguments again, so calling it twice requests the import
            // twice.
            context.InvokeAsync(ImportExternalLoadInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ImportExternalLoad method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns without waiting for the import.
            return context.InvokeAsync(ImportExternalLoadInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ImportExternalLoadInvoker() {}

            /// <summary>
            /// Arguments for calling ImportExternalLoad. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
