/*
 * Generated wrapper for the GetExternalModelFileData query. It takes a load data reference and a
 * name and registers an Output of DataReference keyed FileData. The static InvokeAsync and
 * InvokeAndWait build the argument dictionary in one step. The first returns the Output as soon as
 * the query is dispatched, and the second waits and returns its value. Create with the chained
 * setters builds the same call by hand.
 */
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Queries
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalModelFileDataInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetExternalModelFileData";
        /// <summary>
        /// The parameter Name hides the static command name, so the dispatch below qualifies it
        /// with the class; without the qualifier the caller's string would be sent as the command
        /// name.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference LoadData, string Name)
        {
            var invoker = new GetExternalModelFileDataInvoker();
            invoker.SetLoadData(LoadData);
            // Stored under the key Name as a query argument, separate from the static command
            // name.
            invoker.SetName(Name);
            var Output1 = new Output<DataReference>();
            invoker.SetFileData(Output1);
            context.InvokeAsync(GetExternalModelFileDataInvoker.Name, invoker._args);
            return Output1;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference LoadData, string Name)
        {
            var invoker = new GetExternalModelFileDataInvoker();
            invoker.SetLoadData(LoadData);
            invoker.SetName(Name);
            var Output1 = new Output<DataReference>();
            invoker.SetFileData(Output1);
            context.InvokeAsync(GetExternalModelFileDataInvoker.Name, invoker._args).Wait();
            return Output1.Get();
        }

        public static GetExternalModelFileDataInvoker Create()
        {
            return new GetExternalModelFileDataInvoker();
        }

        public GetExternalModelFileDataInvoker SetLoadData(DataReference LoadData)
        {
            _args["LoadData"] = LoadData;
            return this;
        }
        public GetExternalModelFileDataInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public GetExternalModelFileDataInvoker SetFileData(Output<DataReference> FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            // No parameter hides Name in the instance methods, so the unqualified field here is
            // the command name.
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
