namespace Melmedex.AUTODYN.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAnalysisPropertyDataInvoker
    {
        public static string Name = "GetAnalysisPropertyData";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetAnalysisPropertyDataInvoker();
            invoker.SetContainer(Container);
            var result = new Output<DataReference>();
            invoker.SetPropertiesEntity(result);
            context.InvokeAsync(GetAnalysisPropertyDataInvoker.Name, invoker._args);
            return result;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetAnalysisPropertyDataInvoker();
            invoker.SetContainer(Container);
            var result = new Output<DataReference>();
            invoker.SetPropertiesEntity(result);
            context.InvokeAsync(GetAnalysisPropertyDataInvoker.Name, invoker._args).Wait();
            return result.Get();
        }

        public static GetAnalysisPropertyDataInvoker Create()
        {
            return new GetAnalysisPropertyDataInvoker();
        }

        public GetAnalysisPropertyDataInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetAnalysisPropertyDataInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetAnalysisPropertyDataInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetAnalysisPropertyDataInvoker.Name, _args);
        }
    }
}
