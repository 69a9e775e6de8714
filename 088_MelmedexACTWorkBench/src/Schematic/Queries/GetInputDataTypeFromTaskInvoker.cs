namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetInputDataTypeFromTaskInvoker
    {
        public static string Name = "GetInputDataTypeFromTask";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetInputDataTypeFromTaskInvoker()
        {
        }

        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Container, string InputType)
        {
            GetInputDataTypeFromTaskInvoker invoker = new GetInputDataTypeFromTaskInvoker();
            invoker.SetContainer(Container);
            invoker.SetInputType(InputType);
            Output<string> dataType = new Output<string>();
            invoker.SetDataType(dataType);
            context.InvokeAsync(Name, invoker._args);
            return dataType;
        }

        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container, string InputType)
        {
            GetInputDataTypeFromTaskInvoker invoker = new GetInputDataTypeFromTaskInvoker();
            invoker.SetContainer(Container);
            invoker.SetInputType(InputType);
            Output<string> dataType = new Output<string>();
            invoker.SetDataType(dataType);
            context.InvokeAsync(Name, invoker._args).Wait();
            return dataType.Get();
        }

        public static GetInputDataTypeFromTaskInvoker Create()
        {
            return new GetInputDataTypeFromTaskInvoker();
        }

        public GetInputDataTypeFromTaskInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetInputDataTypeFromTaskInvoker SetInputType(string InputType)
        {
            ((Dictionary<string, object>)_args)["InputType"] = InputType;
            return this;
        }

        public GetInputDataTypeFromTaskInvoker SetDataType(Output<string> DataType)
        {
            ((Dictionary<string, object>)_args)["DataType"] = DataType;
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
