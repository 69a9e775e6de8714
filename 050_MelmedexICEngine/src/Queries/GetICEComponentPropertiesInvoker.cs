using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetICEComponentPropertiesInvoker
    {
        public static string Name = "GetICEComponentProperties";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var inv = new GetICEComponentPropertiesInvoker();
            inv.SetContainer(Container);
            inv.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(Name, inv._args);
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var inv = new GetICEComponentPropertiesInvoker();
            inv.SetContainer(Container);
            inv.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, inv._args).Wait();
        }

        public static GetICEComponentPropertiesInvoker Create()
        {
            return new GetICEComponentPropertiesInvoker();
        }

        public GetICEComponentPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetICEComponentPropertiesInvoker SetPropertiesEntity(Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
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
