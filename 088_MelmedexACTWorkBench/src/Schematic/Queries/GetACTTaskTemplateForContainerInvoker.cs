namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetACTTaskTemplateForContainerInvoker
    {
        public static string Name = "GetACTTaskTemplateForContainer";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetACTTaskTemplateForContainerInvoker()
        {
        }

        public static Output<object> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetACTTaskTemplateForContainerInvoker invoker = new GetACTTaskTemplateForContainerInvoker();
            invoker.SetContainer(Container);
            Output<object> taskTemplate = new Output<object>();
            invoker.SetTaskTemplate(taskTemplate);
            context.InvokeAsync(Name, invoker._args);
            return taskTemplate;
        }

        public static object InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetACTTaskTemplateForContainerInvoker invoker = new GetACTTaskTemplateForContainerInvoker();
            invoker.SetContainer(Container);
            Output<object> taskTemplate = new Output<object>();
            invoker.SetTaskTemplate(taskTemplate);
            context.InvokeAsync(Name, invoker._args).Wait();
            return taskTemplate.Get();
        }

        public static GetACTTaskTemplateForContainerInvoker Create()
        {
            return new GetACTTaskTemplateForContainerInvoker();
        }

        public GetACTTaskTemplateForContainerInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetACTTaskTemplateForContainerInvoker SetTaskTemplate(Output<object> TaskTemplate)
        {
            ((Dictionary<string, object>)_args)["TaskTemplate"] = TaskTemplate;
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
