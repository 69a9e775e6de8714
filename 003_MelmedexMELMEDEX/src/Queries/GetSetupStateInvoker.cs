#pragma warning disable 1591

using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.MELMEDEX.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupStateInvoker
    {
        public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            GetSetupStateInvoker invoker = new GetSetupStateInvoker();
            invoker.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> State = new Output<ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, invoker._args);
            return State;
        }

        public static ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context,
            DataContainerReference Container,
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            GetSetupStateInvoker invoker = new GetSetupStateInvoker();
            invoker.SetContainer(Container);
            Output<ProjectSchematic.Queries.ComponentState> State = new Output<ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, invoker._args).Wait();
            return State.Get();
        }

        public static GetSetupStateInvoker Create()
        {
            return new GetSetupStateInvoker();
        }

        public GetSetupStateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSetupStateInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }

        public GetSetupStateInvoker SetDefaultState(System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            _args["DefaultState"] = DefaultState;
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
        public static string Name = "GetSetupState";
	}
}

#pragma warning restore 1591
