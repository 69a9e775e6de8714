namespace Melmedex.ExternalLoad.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Provides the invoker class for the DuplicateFileData command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateFileDataInvoker
    {

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invokes the DuplicateFileData command asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference LoadData, Melmedex.Core.DataModel.DataReference FileData)
        {
            var commandInvoker = new DuplicateFileDataInvoker();
            commandInvoker.SetLoadData(LoadData);
            commandInvoker.SetFileData(FileData);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>
        /// Invokes the DuplicateFileData command sychroniously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference LoadData, Melmedex.Core.DataModel.DataReference FileData)
        {
            var commandInvoker = new DuplicateFileDataInvoker();
            commandInvoker.SetLoadData(LoadData);
            commandInvoker.SetFileData(FileData);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static string Name = "DuplicateFileData";

        public static DuplicateFileDataInvoker Create()
        {
            return new DuplicateFileDataInvoker();
        }

        /// <summary>
        /// Sets the argument value for LoadData.
        /// </summary>
        public DuplicateFileDataInvoker SetLoadData(Melmedex.Core.DataModel.DataReference LoadData)
        {
            this._args["LoadData"] = LoadData;
            return this;
        }


        /// <summary>
        /// Sets the argument value for FileData.
        /// </summary>
        public DuplicateFileDataInvoker SetFileData(Melmedex.Core.DataModel.DataReference FileData)
        {
            this._args["FileData"] = FileData;
            return this;
        }


        /// <summary>
        /// Invokes the DuplicateFileData command synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes the DuplicateFileData command asynchronously.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
    }
}
