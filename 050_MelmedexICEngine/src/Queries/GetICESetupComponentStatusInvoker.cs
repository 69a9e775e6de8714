using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetICESetupComponentStatusInvoker
    {
        public static string Name = "GetICESetupComponentStatus";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            var inv = new GetICESetupComponentStatusInvoker();
            inv.SetContainer(Container);
            inv.SetDefaultState(DefaultState);
            var State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            inv.SetState(State);
            context.InvokeAsync(Name, inv._args);
            return State;
        }

        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            var inv = new GetICESetupComponentStatusInvoker();
            inv.SetContainer(Container);
            inv.SetDefaultState(DefaultState);
            var State = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            inv.SetState(State);
            context.InvokeAsync(Name, inv._args).Wait();
            return State.Get();
        }

        public static GetICESetupComponentStatusInvoker Create()
        {
            return new GetICESetupComponentStatusInvoker();
        }

        public GetICESetupComponentStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetICESetupComponentStatusInvoker SetDefaultState(object DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }

        public GetICESetupComponentStatusInvoker SetState(object State)
        {
            _args["State"] = State;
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
