namespace Melmedex.ExternalLoad.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Provides the invoker class for the ModifyFileData command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModifyFileDataInvoker
    {

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invokes the ModifyFileData command asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            var commandInvoker = new ModifyFileDataInvoker();
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetFilePath(FilePath);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>
        /// Invokes the ModifyFileData command sychroniously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            var commandInvoker = new ModifyFileDataInvoker();
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetFilePath(FilePath);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static string Name = "ModifyFileData";

        public static ModifyFileDataInvoker Create()
        {
            return new ModifyFileDataInvoker();
        }

        /// <summary>
        /// Sets the argument value for FileData.
        /// </summary>
        public ModifyFileDataInvoker SetFileData(Melmedex.Core.DataModel.DataReference FileData)
        {
            this._args["FileData"] = FileData;
            return this;
        }


        /// <summary>
        /// Sets the argument value for FilePath.
        /// </summary>
        public ModifyFileDataInvoker SetFilePath(string FilePath)
        {
            this._args["FilePath"] = FilePath;
            return this;
        }


        /// <summary>
        /// Invokes the ModifyFileData command synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes the ModifyFileData command asynchronously.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
    }
}
