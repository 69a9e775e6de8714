namespace Melmedex.ExternalLoad.Core.Commands {
    using System;
    using System.ComponentModel;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Provides the invoker class for the InsertDataFile command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InsertDataFileInvoker
    {

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invokes the InsertDataFile command asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath)
        {
            var commandInvoker = new InsertDataFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetIndex(Index);
            commandInvoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            commandInvoker.SetFileData(output);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args);
            return output;
        }
        /// <summary>
        /// Invokes the InsertDataFile command sychroniously and returns the return value.
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath)
        {
            var commandInvoker = new InsertDataFileInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetIndex(Index);
            commandInvoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            commandInvoker.SetFileData(output);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, commandInvoker._args).Wait();
            return output.Get();
        }

        public static string Name = "InsertDataFile";

        public static InsertDataFileInvoker Create()
        {
            return new InsertDataFileInvoker();
        }

        /// <summary>
        /// Sets the argument value for Container.
        /// </summary>
        public InsertDataFileInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }


        /// <summary>
        /// Sets the argument value for Index.
        /// </summary>
        public InsertDataFileInvoker SetIndex(int Index)
        {
            this._args["Index"] = Index;
            return this;
        }


        /// <summary>
        /// Sets the argument value for FilePath.
        /// </summary>
        public InsertDataFileInvoker SetFilePath(string FilePath)
        {
            this._args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Sets the return value.
        /// </summary>
        public InsertDataFileInvoker SetFileData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileData)
        {
            this._args["FileData"] = FileData;
            return this;
        }


        /// <summary>
        /// Invokes the InsertDataFile command synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes the InsertDataFile command asynchronously.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
    }
}
