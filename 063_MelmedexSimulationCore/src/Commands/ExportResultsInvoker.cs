namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Export results Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportResultsInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ExportResults";

        /// <summary>
        /// Invoke the ExportResults method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, string DirectoryPath)
        {
            // Unlike the model exports, this takes a solution reference and a directory instead of
            // a single file.
            ExportResultsInvoker handler = new ExportResultsInvoker();
            handler.SetSolution(Solution);
            // Stored under "DirectoryPath"; the string is passed on unchanged.
            handler.SetDirectoryPath(DirectoryPath);
            return context.InvokeAsync(ExportResultsInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ExportResults method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, string DirectoryPath)
        {
            ExportResultsInvoker handler = new ExportResultsInvoker();
            handler.SetSolution(Solution);
            handler.SetDirectoryPath(DirectoryPath);
            // Blocks until all results have been exported.
            context.InvokeAsync(ExportResultsInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ExportResultsInvoker Create()
        {
            // Both parameters start unset; set them before invoking.
            return new ExportResultsInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Solution.
        /// </summary>
        public ExportResultsInvoker SetSolution(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution)
        {
            // The key "Solution" must match the host parameter name, not "Model".
            _args["Solution"] = Solution;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for DirectoryPath.
        /// </summary>
        public ExportResultsInvoker SetDirectoryPath(string DirectoryPath)
        {
            // Replaces any earlier directory set on this invoker.
            _args["DirectoryPath"] = DirectoryPath;
            return this;
        }

        /// <summary>
        /// Invokes the ExportResults method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Sends the same stored arguments each time it is called.
            context.InvokeAsync(ExportResultsInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ExportResults method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns immediately; the export may still be writing into the directory.
            return context.InvokeAsync(ExportResultsInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ExportResultsInvoker() {}

            /// <summary>
            /// Arguments for calling ExportResults. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
