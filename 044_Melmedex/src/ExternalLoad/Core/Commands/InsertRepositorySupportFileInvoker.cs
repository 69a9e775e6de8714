namespace Melmedex.ExternalLoad.Core.Commands {
    using System.ComponentModel;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Provides the invoker class for the InsertRepositorySupportFile command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InsertRepositorySupportFileInvoker
    {

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invokes the InsertRepositorySupportFile command asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, Melmedex.Core.DataModel.DataReference File)
        {
            var commandInvoker = new InsertRepositorySupportFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetFile(File);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>
        /// Invokes the InsertRepositorySupportFile command sychroniously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, Melmedex.Core.DataModel.DataReference File)
        {
            var commandInvoker = new InsertRepositorySupportFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetFile(File);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static string Name = "InsertRepositorySupportFile";

        public static InsertRepositorySupportFileInvoker Create()
        {
            return new InsertRepositorySupportFileInvoker();
        }

        /// <summary>
        /// Sets the argument value for Container.
        /// </summary>
        public InsertRepositorySupportFileInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }


        /// <summary>
        /// Sets the argument value for FileData.
        /// </summary>
        public InsertRepositorySupportFileInvoker SetFileData(Melmedex.Core.DataModel.DataReference FileData)
        {
            this._args["FileData"] = FileData;
            return this;
        }


        /// <summary>
        /// Sets the argument value for File.
        /// </summary>
        public InsertRepositorySupportFileInvoker SetFile(Melmedex.Core.DataModel.DataReference File)
        {
            this._args["File"] = File;
            return this;
        }


        /// <summary>
        /// Invokes the InsertRepositorySupportFile command synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes the InsertRepositorySupportFile command asynchronously.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
    }
}
