namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// ExportMesh Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportMeshInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ExportMesh";

        /// <summary>
        /// Invoke the ExportMesh method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            // A new invoker per call keeps arguments separate between callers.
            ExportMeshInvoker handler = new ExportMeshInvoker();
            handler.SetModel(Model);
            // The path is forwarded as given, with no checks made here.
            handler.SetFilePath(FilePath);
            return context.InvokeAsync(ExportMeshInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ExportMesh method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            ExportMeshInvoker handler = new ExportMeshInvoker();
            handler.SetModel(Model);
            handler.SetFilePath(FilePath);
            // Blocks until the mesh export completes.
            context.InvokeAsync(ExportMeshInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ExportMeshInvoker Create()
        {
            // Parameters start unset; an unset one is absent from the call.
            return new ExportMeshInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Model.
        /// </summary>
        public ExportMeshInvoker SetModel(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model)
        {
            // The key name must match the host command's parameter.
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for FilePath.
        /// </summary>
        public ExportMeshInvoker SetFilePath(string FilePath)
        {
            // Overwrites any FilePath set before.
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Invokes the ExportMesh method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Reuses the stored dictionary on every call.
            context.InvokeAsync(ExportMeshInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ExportMesh method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Does not wait; use the returned result to find out when the mesh file is written.
            return context.InvokeAsync(ExportMeshInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ExportMeshInvoker() {}

            /// <summary>
            /// Arguments for calling ExportMesh. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
