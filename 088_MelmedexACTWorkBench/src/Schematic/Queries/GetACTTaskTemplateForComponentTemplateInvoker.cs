namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetACTTaskTemplateForComponentTemplateInvoker
    {
        public static string Name = "GetACTTaskTemplateForComponentTemplate";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetACTTaskTemplateForComponentTemplateInvoker()
        {
        }

        public static Output<object> InvokeAsync(IQueryContext context, DataReference ComponentTemplate)
        {
            GetACTTaskTemplateForComponentTemplateInvoker invoker = new GetACTTaskTemplateForComponentTemplateInvoker();
            invoker.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            invoker.SetTaskTemplate(taskTemplate);
            context.InvokeAsync(Name, invoker._args);
            return taskTemplate;
        }

        public static object InvokeAndWait(IQueryContext context, DataReference ComponentTemplate)
        {
            GetACTTaskTemplateForComponentTemplateInvoker invoker = new GetACTTaskTemplateForComponentTemplateInvoker();
            invoker.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            invoker.SetTaskTemplate(taskTemplate);
            context.InvokeAsync(Name, invoker._args).Wait();
            return taskTemplate.Get();
        }

        public static GetACTTaskTemplateForComponentTemplateInvoker Create()
        {
            return new GetACTTaskTemplateForComponentTemplateInvoker();
        }

        public GetACTTaskTemplateForComponentTemplateInvoker SetComponentTemplate(DataReference ComponentTemplate)
        {
            ((Dictionary<string, object>)_args)["ComponentTemplate"] = ComponentTemplate;
            return this;
        }

        public GetACTTaskTemplateForComponentTemplateInvoker SetTaskTemplate(Output<object> TaskTemplate)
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
