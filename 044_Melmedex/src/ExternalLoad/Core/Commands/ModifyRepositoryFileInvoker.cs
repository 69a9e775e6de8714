namespace Melmedex.ExternalLoad.Core.Commands {
    using System.ComponentModel;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Provides the invoker class for the ModifyRepositoryFile command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModifyRepositoryFileInvoker
    {

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invokes the ModifyRepositoryFile command asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, Melmedex.Core.DataModel.DataReference RepositoryFile)
        {
            var commandInvoker = new ModifyRepositoryFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetRepositoryFile(RepositoryFile);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>
        /// Invokes the ModifyRepositoryFile command sychroniously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, Melmedex.Core.DataModel.DataReference RepositoryFile)
        {
            var commandInvoker = new ModifyRepositoryFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetFileData(FileData);
            commandInvoker.SetRepositoryFile(RepositoryFile);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static string Name = "ModifyRepositoryFile";

        public static ModifyRepositoryFileInvoker Create()
        {
            return new ModifyRepositoryFileInvoker();
        }

        /// <summary>
        /// Sets the argument value for Container.
        /// </summary>
        public ModifyRepositoryFileInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }


        /// <summary>
        /// Sets the argument value for FileData.
        /// </summary>
        public ModifyRepositoryFileInvoker SetFileData(Melmedex.Core.DataModel.DataReference FileData)
        {
            this._args["FileData"] = FileData;
            return this;
        }


        /// <summary>
        /// Sets the argument value for RepositoryFile.
        /// </summary>
        public ModifyRepositoryFileInvoker SetRepositoryFile(Melmedex.Core.DataModel.DataReference RepositoryFile)
        {
            this._args["RepositoryFile"] = RepositoryFile;
            return this;
        }


        /// <summary>
        /// Invokes the ModifyRepositoryFile command synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes the ModifyRepositoryFile command asynchronously.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
    }
}
