/*
 * Generated wrapper for the GetExternalModelFileDataProperty query, which takes a file data
 * reference and registers an Output of DataReference keyed FileDataProperty. The static helpers
 * build a fresh argument dictionary on each call. InvokeAsync returns the Output right after
 * dispatch, possibly before it holds a value, and InvokeAndWait waits and returns the value.
 * Create and the chained setters let a caller assemble the call and dispatch it with the instance
 * methods.
 */
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Queries
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalModelFileDataPropertyInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetExternalModelFileDataProperty";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference FileData)
        {
            var invoker = new GetExternalModelFileDataPropertyInvoker();
            invoker.SetFileData(FileData);
            var Output1 = new Output<DataReference>();
            invoker.SetFileDataProperty(Output1);
            // The dispatch handle is dropped, so this overload gives the caller nothing to wait
            // on; use InvokeAndWait or the instance InvokeAsync when completion matters.
            context.InvokeAsync(Name, invoker._args);
            return Output1;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileData)
        {
            var invoker = new GetExternalModelFileDataPropertyInvoker();
            invoker.SetFileData(FileData);
            var Output1 = new Output<DataReference>();
            invoker.SetFileDataProperty(Output1);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Output1.Get();
        }

        public static GetExternalModelFileDataPropertyInvoker Create()
        {
            return new GetExternalModelFileDataPropertyInvoker();
        }

        /// <summary>
        /// Writes one key and returns the same invoker so calls chain; setting a key twice keeps
        /// the last value.
        /// </summary>
        public GetExternalModelFileDataPropertyInvoker SetFileData(DataReference FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }
        public GetExternalModelFileDataPropertyInvoker SetFileDataProperty(Output<DataReference> FileDataProperty)
        {
            _args["FileDataProperty"] = FileDataProperty;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
