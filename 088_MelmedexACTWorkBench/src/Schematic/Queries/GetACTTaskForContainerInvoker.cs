namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetACTTaskForContainerInvoker
    {
        public static string Name = "GetACTTaskForContainer";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetACTTaskForContainerInvoker()
        {
        }

        public static Output<object> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetACTTaskForContainerInvoker invoker = new GetACTTaskForContainerInvoker();
            invoker.SetContainer(Container);
            Output<object> task = new Output<object>();
            invoker.SetTask(task);
            context.InvokeAsync(Name, invoker._args);
            return task;
        }

        public static object InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetACTTaskForContainerInvoker invoker = new GetACTTaskForContainerInvoker();
            invoker.SetContainer(Container);
            Output<object> task = new Output<object>();
            invoker.SetTask(task);
            context.InvokeAsync(Name, invoker._args).Wait();
            return task.Get();
        }

        public static GetACTTaskForContainerInvoker Create()
        {
            return new GetACTTaskForContainerInvoker();
        }

        public GetACTTaskForContainerInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetACTTaskForContainerInvoker SetTask(Output<object> Task)
        {
            ((Dictionary<string, object>)_args)["Task"] = Task;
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
