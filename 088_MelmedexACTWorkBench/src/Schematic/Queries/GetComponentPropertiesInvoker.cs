namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetComponentPropertiesInvoker
    {
        public static string Name = "GetComponentProperties";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetComponentPropertiesInvoker()
        {
        }

        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            GetComponentPropertiesInvoker invoker = new GetComponentPropertiesInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            GetComponentPropertiesInvoker invoker = new GetComponentPropertiesInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntities(PropertiesEntities);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetComponentPropertiesInvoker Create()
        {
            return new GetComponentPropertiesInvoker();
        }

        public GetComponentPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetComponentPropertiesInvoker SetPropertiesEntities(Output<DataReferenceSet> PropertiesEntities)
        {
            ((Dictionary<string, object>)_args)["PropertiesEntities"] = PropertiesEntities;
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
