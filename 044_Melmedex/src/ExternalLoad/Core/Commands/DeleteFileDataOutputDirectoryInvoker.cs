namespace Melmedex.ExternalLoad.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Provides the invoker class for the DeleteFileDataOutputDirectory command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteFileDataOutputDirectoryInvoker
    {

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invokes the DeleteFileDataOutputDirectory command asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string OutputDirectoryPath)
        {
            var commandInvoker = new DeleteFileDataOutputDirectoryInvoker();
            commandInvoker.SetOutputDirectoryPath(OutputDirectoryPath);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>
        /// Invokes the DeleteFileDataOutputDirectory command sychroniously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string OutputDirectoryPath)
        {
            var commandInvoker = new DeleteFileDataOutputDirectoryInvoker();
            commandInvoker.SetOutputDirectoryPath(OutputDirectoryPath);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static string Name = "DeleteFileDataOutputDirectory";

        public static DeleteFileDataOutputDirectoryInvoker Create()
        {
            return new DeleteFileDataOutputDirectoryInvoker();
        }

        /// <summary>
        /// Sets the argument value for OutputDirectoryPath.
        /// </summary>
        public DeleteFileDataOutputDirectoryInvoker SetOutputDirectoryPath(string OutputDirectoryPath)
        {
            this._args["OutputDirectoryPath"] = OutputDirectoryPath;
            return this;
        }


        /// <summary>
        /// Invokes the DeleteFileDataOutputDirectory command synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes the DeleteFileDataOutputDirectory command asynchronously.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
    }
}
