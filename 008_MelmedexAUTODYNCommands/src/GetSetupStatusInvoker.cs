using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AUTODYN.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupStatusInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
        {
            GetSetupStatusInvoker invoker = new GetSetupStatusInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState((object)DefaultState);
            context.InvokeAsync(Name, invoker._args);
            return State;
        }
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
        {
            GetSetupStatusInvoker invoker = new GetSetupStatusInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState((object)DefaultState);
            context.InvokeAsync(Name, invoker._args).Wait();
            return State.Get();
        }
        public static GetSetupStatusInvoker Create()
        {
            return new GetSetupStatusInvoker();
        }
        public GetSetupStatusInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetSetupStatusInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }
        public GetSetupStatusInvoker SetDefaultState(object DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "GetSetupStatus";
    }
}
