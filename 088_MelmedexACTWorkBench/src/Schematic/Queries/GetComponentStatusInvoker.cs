namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetComponentStatusInvoker
    {
        public static string Name = "GetComponentStatus";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetComponentStatusInvoker()
        {
        }

        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            GetComponentStatusInvoker invoker = new GetComponentStatusInvoker();
            invoker.SetContainer(Container);
            invoker.SetDefaultState(DefaultState);
            Output<Melmedex.ProjectSchematic.Queries.ComponentState> state = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(state);
            context.InvokeAsync(Name, invoker._args);
            return state;
        }

        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            GetComponentStatusInvoker invoker = new GetComponentStatusInvoker();
            invoker.SetContainer(Container);
            invoker.SetDefaultState(DefaultState);
            Output<Melmedex.ProjectSchematic.Queries.ComponentState> state = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(state);
            context.InvokeAsync(Name, invoker._args).Wait();
            return state.Get();
        }

        public static GetComponentStatusInvoker Create()
        {
            return new GetComponentStatusInvoker();
        }

        public GetComponentStatusInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetComponentStatusInvoker SetDefaultState(object DefaultState)
        {
            ((Dictionary<string, object>)_args)["DefaultState"] = DefaultState;
            return this;
        }

        public GetComponentStatusInvoker SetState(object State)
        {
            ((Dictionary<string, object>)_args)["State"] = State;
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
