namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetInputDataInvoker
    {
        public static string Name = "GetInputData";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetInputDataInvoker()
        {
        }

        public static Output<Dictionary<string, List<object>>> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetInputDataInvoker invoker = new GetInputDataInvoker();
            invoker.SetContainer(Container);
            Output<Dictionary<string, List<object>>> data = new Output<Dictionary<string, List<object>>>();
            invoker.SetData(data);
            context.InvokeAsync(Name, invoker._args);
            return data;
        }

        public static Dictionary<string, List<object>> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetInputDataInvoker invoker = new GetInputDataInvoker();
            invoker.SetContainer(Container);
            Output<Dictionary<string, List<object>>> data = new Output<Dictionary<string, List<object>>>();
            invoker.SetData(data);
            context.InvokeAsync(Name, invoker._args).Wait();
            return data.Get();
        }

        public static GetInputDataInvoker Create()
        {
            return new GetInputDataInvoker();
        }

        public GetInputDataInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetInputDataInvoker SetData(Output<Dictionary<string, List<object>>> Data)
        {
            ((Dictionary<string, object>)_args)["Data"] = Data;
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
