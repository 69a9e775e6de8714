using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.IcePak.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetIcePakCellStateInvoker
    {
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetIcePakCellStateInvoker();
            invoker.SetContainer(Container);

            var State = new Output<ComponentState>();
            invoker.SetState(State);

            context.InvokeAsync(Name, invoker._args);

            return State;
        }

        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetIcePakCellStateInvoker();
            invoker.SetContainer(Container);

            var State = new Output<ComponentState>();
            invoker.SetState(State);

            context.InvokeAsync(Name, invoker._args).Wait();

            return State.Get();
        }

        public static GetIcePakCellStateInvoker Create()
        {
            return new GetIcePakCellStateInvoker();
        }
  
        // inputs
        public GetIcePakCellStateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        // outputs
        public GetIcePakCellStateInvoker SetState(object State)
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

        private ArgumentDictionary _args = new ArgumentDictionary();


        public static string Name = "GetIcePakCellState";
    }
}
