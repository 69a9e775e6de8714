#pragma warning disable 1591

using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.MELMEDEX.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupPropertiesInvoker
    {
        public static CommandAsyncResult InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesInvoker invoker = new GetSetupPropertiesInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context,
            DataContainerReference Container,
            Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesInvoker invoker = new GetSetupPropertiesInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntities(PropertiesEntities);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetSetupPropertiesInvoker Create()
        {
            return new GetSetupPropertiesInvoker();
        }

        public GetSetupPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSetupPropertiesInvoker SetPropertiesEntities(Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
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

        ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetSetupProperties";
	}
}

#pragma warning restore 1591
