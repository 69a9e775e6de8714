namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// ExportGeometry Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportGeometryInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ExportGeometry";

        /// <summary>
        /// Invoke the ExportGeometry method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            // Same argument shape as the other exports; Name alone selects the geometry export.
            ExportGeometryInvoker handler = new ExportGeometryInvoker();
            handler.SetModel(Model);
            // The path is forwarded unvalidated; null is stored as a null value.
            handler.SetFilePath(FilePath);
            return context.InvokeAsync(ExportGeometryInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ExportGeometry method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            ExportGeometryInvoker handler = new ExportGeometryInvoker();
            handler.SetModel(Model);
            handler.SetFilePath(FilePath);
            // Blocks the caller until the geometry export finishes.
            context.InvokeAsync(ExportGeometryInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ExportGeometryInvoker Create()
        {
            // Returns an invoker with no arguments; set both before invoking.
            return new ExportGeometryInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Model.
        /// </summary>
        public ExportGeometryInvoker SetModel(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model)
        {
            // The dictionary key must stay "Model" to bind to the host parameter.
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for FilePath.
        /// </summary>
        public ExportGeometryInvoker SetFilePath(string FilePath)
        {
            // A repeated call replaces the previous path.
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Invokes the ExportGeometry method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Can be called repeatedly; each call sends the same stored arguments.
            context.InvokeAsync(ExportGeometryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ExportGeometry method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns without waiting, so the output file may still be incomplete.
            return context.InvokeAsync(ExportGeometryInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ExportGeometryInvoker() {}

            /// <summary>
            /// Arguments for calling ExportGeometry. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
