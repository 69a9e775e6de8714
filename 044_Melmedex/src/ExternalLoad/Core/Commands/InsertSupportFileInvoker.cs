namespace Melmedex.ExternalLoad.Core.Commands {
    using System.ComponentModel;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Provides the invoker class for the InsertSupportFile command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InsertSupportFileInvoker
    {

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invokes the InsertSupportFile command asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            var commandInvoker = new InsertSupportFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetFilePath(FilePath);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>
        /// Invokes the InsertSupportFile command sychroniously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            var commandInvoker = new InsertSupportFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetFilePath(FilePath);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static string Name = "InsertSupportFile";

        public static InsertSupportFileInvoker Create()
        {
            return new InsertSupportFileInvoker();
        }

        /// <summary>
        /// Sets the argument value for Container.
        /// </summary>
        public InsertSupportFileInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }


        /// <summary>
        /// Sets the argument value for FileData.
        /// </summary>
        public InsertSupportFileInvoker SetFileData(Melmedex.Core.DataModel.DataReference FileData)
        {
            this._args["FileData"] = FileData;
            return this;
        }


        /// <summary>
        /// Sets the argument value for FilePath.
        /// </summary>
        public InsertSupportFileInvoker SetFilePath(string FilePath)
        {
            this._args["FilePath"] = FilePath;
            return this;
        }


        /// <summary>
        /// Invokes the InsertSupportFile command synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes the InsertSupportFile command asynchronously.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
    }
}
