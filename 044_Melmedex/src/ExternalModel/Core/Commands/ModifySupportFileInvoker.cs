using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalModel.Core.Commands
{
    // This is a generated class. It should not be modified directly. Instead, contents of the templates should be modified.
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModifySupportFileInvoker
    {
        public static string Name = "ModifySupportFile";
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        ///  <summary>
        /// Invokes the operation associated with this function.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference FileData, string FilePath, string FileIdentifier)
        {
            var args = new ModifySupportFileInvoker();
            args.SetContainer(Container);
            args.SetFileData(FileData);
            args.SetFilePath(FilePath);
            args.SetFileIdentifier(FileIdentifier);

            var output = ((IQueryContext)context).InvokeAsync(Name, args._args);
            return output;
        }

        ///  <summary>
        /// Invokes the operation associated with this function.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference FileData, string FilePath, string FileIdentifier)
        {
            var args = new ModifySupportFileInvoker();
            args.SetContainer(Container);
            args.SetFileData(FileData);
            args.SetFilePath(FilePath);
            args.SetFileIdentifier(FileIdentifier);

            ((IQueryContext)context).InvokeAsync(Name, args._args).Wait();
        }

        ///  <summary>
        /// Creates an instance of ModifySupportFileInvoker with no arguments set.
        ///  </summary>
        public static ModifySupportFileInvoker Create()
        {
            return new ModifySupportFileInvoker();
        }

        public ModifySupportFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public ModifySupportFileInvoker SetFileData(DataReference FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        public ModifySupportFileInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public ModifySupportFileInvoker SetFileIdentifier(string FileIdentifier)
        {
            _args["FileIdentifier"] = FileIdentifier;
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
