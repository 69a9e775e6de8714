using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionPropertiesQueryInvoker
    {     
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var invoker = new GetSolutionPropertiesQueryInvoker();
            invoker.SetContainer( Container);
            invoker.SetPropertiesEntities( PropertiesEntities);

            // Args will include wrapped versions of the variables specified above
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var invoker = new GetSolutionPropertiesQueryInvoker();
            invoker.SetContainer( Container);
            invoker.SetPropertiesEntities( PropertiesEntities);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetSolutionPropertiesQueryInvoker Create()
        {
            return new GetSolutionPropertiesQueryInvoker();
        }

        public GetSolutionPropertiesQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;

            return this;
        }

        public GetSolutionPropertiesQueryInvoker SetPropertiesEntities(Output<DataReferenceSet> PropertiesEntities)
        {
            _args["PropertiesEntities"] = PropertiesEntities;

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
        public static string Name = "GetSolutionPropertiesQuery";
    }
}
