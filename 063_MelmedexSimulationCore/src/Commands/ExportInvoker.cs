namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Export Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "Export";

        /// <summary>
        /// Invoke the Export method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            // Builds a separate invoker so each call sends its own Model and FilePath.
            ExportInvoker handler = new ExportInvoker();
            handler.SetModel(Model);
            // The path string is passed unchanged; a null path is stored as a null value under the
            // key.
            handler.SetFilePath(FilePath);
            return context.InvokeAsync(ExportInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the Export method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            ExportInvoker handler = new ExportInvoker();
            handler.SetModel(Model);
            handler.SetFilePath(FilePath);
            // Blocks the caller until the export command completes.
            context.InvokeAsync(ExportInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ExportInvoker Create()
        {
            // Parameters start unset; call SetModel and SetFilePath before invoking.
            return new ExportInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Model.
        /// </summary>
        public ExportInvoker SetModel(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model)
        {
            // The key "Model" must match the host command's parameter name.
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for FilePath.
        /// </summary>
        public ExportInvoker SetFilePath(string FilePath)
        {
            // Overwrites any previous FilePath on this invoker.
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Invokes the Export method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Reuses the stored arguments, so one configured invoker can run the export more than
            // once.
            context.InvokeAsync(ExportInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the Export method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns without waiting for the export to finish.
            return context.InvokeAsync(ExportInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ExportInvoker() {}

            /// <summary>
            /// Arguments for calling Export. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
