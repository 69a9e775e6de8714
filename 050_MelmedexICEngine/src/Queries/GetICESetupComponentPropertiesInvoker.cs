using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetICESetupComponentPropertiesInvoker
    {
        public static string Name = "GetICESetupComponentProperties";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            var inv = new GetICESetupComponentPropertiesInvoker();
            inv.SetContainer(Container);
            inv.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(Name, inv._args);
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            var inv = new GetICESetupComponentPropertiesInvoker();
            inv.SetContainer(Container);
            inv.SetPropertiesEntities(PropertiesEntities);
            context.InvokeAsync(Name, inv._args).Wait();
        }

        public static GetICESetupComponentPropertiesInvoker Create()
        {
            return new GetICESetupComponentPropertiesInvoker();
        }

        public GetICESetupComponentPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetICESetupComponentPropertiesInvoker SetPropertiesEntities(Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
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
    }
}
