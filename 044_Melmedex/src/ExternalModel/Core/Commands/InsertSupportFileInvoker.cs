using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalModel.Core.Commands
{
    // This is a generated class. It should not be modified directly. Instead, contents of the templates should be modified.
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InsertSupportFileInvoker
    {
        public static string Name = "InsertSupportFile";
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        ///  <summary>
        /// Invokes the operation associated with this function.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            var args = new InsertSupportFileInvoker();
            args.SetContainer(Container);
            args.SetFileData(FileData);
            args.SetFilePath(FilePath);
            var File = new Output<DataReference>();
            args.SetFile(File);

            ((IQueryContext)context).InvokeAsync(Name, args._args);
            return File;
        }

        ///  <summary>
        /// Invokes the operation associated with this function.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            var args = new InsertSupportFileInvoker();
            args.SetContainer(Container);
            args.SetFileData(FileData);
            args.SetFilePath(FilePath);
            var File = new Output<DataReference>();
            args.SetFile(File);

            ((IQueryContext)context).InvokeAsync(Name, args._args).Wait();
            return File.Get();
        }

        ///  <summary>
        /// Creates an instance of InsertSupportFileInvoker with no arguments set.
        ///  </summary>
        public static InsertSupportFileInvoker Create()
        {
            return new InsertSupportFileInvoker();
        }

        public InsertSupportFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public InsertSupportFileInvoker SetFileData(DataReference FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        public InsertSupportFileInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public InsertSupportFileInvoker SetFile(Output<DataReference> File)
        {
            _args["File"] = File;
            return this;
        }
        #pragma warning disable 108,114
        ///  <summary>
        /// Invokes an operation and waits for the invocation to complete. Can only be called if there is no Output associated with the operation.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        ///  <summary>
        /// Invokes an operation and returns a representation of the invocation as an asynchronous operation. Returns immediately with a CommandAsyncResult.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
        #pragma warning restore 108,114
    }
}
