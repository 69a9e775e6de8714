/*
 * Generated wrapper for the GetExternalModelData query. It puts a data container and an empty
 * Output of DataReference into a keyed argument dictionary under Container and LoadData, then
 * dispatches through an IQueryContext. The static InvokeAsync returns that Output before the query
 * is known to have run. InvokeAndWait waits and returns the reference read from it.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Queries
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalModelDataInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetExternalModelData";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetExternalModelDataInvoker();
            invoker.SetContainer(Container);
            var Output1 = new Output<DataReference>();
            // The result slot is keyed LoadData rather than Output, so a hand-built call must use
            // SetLoadData to receive the result.
            invoker.SetLoadData(Output1);
            context.InvokeAsync(Name, invoker._args);
            return Output1;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetExternalModelDataInvoker();
            invoker.SetContainer(Container);
            var Output1 = new Output<DataReference>();
            invoker.SetLoadData(Output1);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Output1.Get();
        }

        public static GetExternalModelDataInvoker Create()
        {
            return new GetExternalModelDataInvoker();
        }

        public GetExternalModelDataInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetExternalModelDataInvoker SetLoadData(Output<DataReference> LoadData)
        {
            _args["LoadData"] = LoadData;
            return this;
        }
        /// <summary>
        /// Returns nothing; with a hand-built invoker the result is read from the Output passed to
        /// SetLoadData.
        /// </summary>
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
