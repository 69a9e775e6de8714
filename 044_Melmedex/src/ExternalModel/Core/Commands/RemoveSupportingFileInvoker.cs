using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalModel.Core.Commands
{
    // This is a generated class. It should not be modified directly. Instead, contents of the templates should be modified.
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveSupportingFileInvoker
    {
        public static string Name = "RemoveSupportingFile";
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        ///  <summary>
        /// Invokes the operation associated with this function.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, string FileIdentifier)
        {
            var args = new RemoveSupportingFileInvoker();
            args.SetFileDataProperty(FileDataProperty);
            args.SetFileIdentifier(FileIdentifier);

            var output = ((IQueryContext)context).InvokeAsync(Name, args._args);
            return output;
        }

        ///  <summary>
        /// Invokes the operation associated with this function.
        ///  </summary>
        ///  <param name="context">The context in which to invoke the operation.</param>
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, string FileIdentifier)
        {
            var args = new RemoveSupportingFileInvoker();
            args.SetFileDataProperty(FileDataProperty);
            args.SetFileIdentifier(FileIdentifier);

            ((IQueryContext)context).InvokeAsync(Name, args._args).Wait();
        }

        ///  <summary>
        /// Creates an instance of RemoveSupportingFileInvoker with no arguments set.
        ///  </summary>
        public static RemoveSupportingFileInvoker Create()
        {
            return new RemoveSupportingFileInvoker();
        }

        public RemoveSupportingFileInvoker SetFileDataProperty(DataReference FileDataProperty)
        {
            _args["FileDataProperty"] = FileDataProperty;
            return this;
        }

        public RemoveSupportingFileInvoker SetFileIdentifier(string FileIdentifier)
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
