using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetIcepakResultSummaryInvoker
    {     
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetIcepakResultSummaryInvoker();
            invoker.SetContainer( Container);

            var ResultSummary = new Output<DataReferenceSet>();
            invoker.SetResultSummary( ResultSummary);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args);

            return ResultSummary;
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetIcepakResultSummaryInvoker();
            invoker.SetContainer( Container);

            var ResultSummary = new Output<DataReferenceSet>();
            invoker.SetResultSummary( ResultSummary);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args).Wait();

            return ResultSummary.Get();
        }

        public static GetIcepakResultSummaryInvoker Create()
        {
            return new GetIcepakResultSummaryInvoker();
        }

        public GetIcepakResultSummaryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetIcepakResultSummaryInvoker SetResultSummary(Output<DataReferenceSet> ResultSummary)
        {
            _args["ResultSummary"] = ResultSummary;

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

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetIcepakResultSummary";
    }
}
