namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetInputDataByTypeInvoker
    {
        public static string Name = "GetInputDataByType";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetInputDataByTypeInvoker()
        {
        }

        public static Output<List<object>> InvokeAsync(IQueryContext context, DataContainerReference Container, string InputType)
        {
            GetInputDataByTypeInvoker invoker = new GetInputDataByTypeInvoker();
            invoker.SetContainer(Container);
            invoker.SetInputType(InputType);
            Output<List<object>> data = new Output<List<object>>();
            invoker.SetData(data);
            context.InvokeAsync(Name, invoker._args);
            return data;
        }

        public static List<object> InvokeAndWait(IQueryContext context, DataContainerReference Container, string InputType)
        {
            GetInputDataByTypeInvoker invoker = new GetInputDataByTypeInvoker();
            invoker.SetContainer(Container);
            invoker.SetInputType(InputType);
            Output<List<object>> data = new Output<List<object>>();
            invoker.SetData(data);
            context.InvokeAsync(Name, invoker._args).Wait();
            return data.Get();
        }

        public static GetInputDataByTypeInvoker Create()
        {
            return new GetInputDataByTypeInvoker();
        }

        public GetInputDataByTypeInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetInputDataByTypeInvoker SetInputType(string InputType)
        {
            ((Dictionary<string, object>)_args)["InputType"] = InputType;
            return this;
        }

        public GetInputDataByTypeInvoker SetData(Output<List<object>> Data)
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
