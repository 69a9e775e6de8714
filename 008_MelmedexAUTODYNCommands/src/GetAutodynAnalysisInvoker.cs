namespace Melmedex.AUTODYN.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAutodynAnalysisInvoker
    {
        public static string Name = "GetAutodynAnalysis";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetAutodynAnalysisInvoker();
            invoker.SetContainer(Container);
            var result = new Output<DataReference>();
            invoker.SetComponent(result);
            context.InvokeAsync(GetAutodynAnalysisInvoker.Name, invoker._args);
            return result;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetAutodynAnalysisInvoker();
            invoker.SetContainer(Container);
            var result = new Output<DataReference>();
            invoker.SetComponent(result);
            context.InvokeAsync(GetAutodynAnalysisInvoker.Name, invoker._args).Wait();
            return result.Get();
        }

        public static GetAutodynAnalysisInvoker Create()
        {
            return new GetAutodynAnalysisInvoker();
        }

        public GetAutodynAnalysisInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetAutodynAnalysisInvoker SetComponent(Output<DataReference> Component)
        {
            _args["Component"] = Component;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetAutodynAnalysisInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetAutodynAnalysisInvoker.Name, _args);
        }
    }
}
