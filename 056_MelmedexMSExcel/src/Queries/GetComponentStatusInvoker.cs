namespace Melmedex.MSExcel.Queries
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    using Melmedex.MSExcel.DataModel;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// Invoker for query "GetComponentStatus".
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetComponentStatusInvoker
    {
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            var inv = new GetComponentStatusInvoker();
            inv.SetContainer(Container);
            inv.SetDefaultState(DefaultState);
            var init__State = new Output<ComponentState>();
            inv.SetState(init__State);
            context.InvokeAsync(Name, inv._args);
            return init__State;
        }

        /// <summary>
        /// Invokes the query and waits.
        /// </summary>
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            var inv = new GetComponentStatusInvoker();
            inv.SetContainer(Container);
            inv.SetDefaultState(DefaultState);
            var init__State = new Output<ComponentState>();
            inv.SetState(init__State);
            context.InvokeAsync(Name, inv._args).Wait();
            return init__State.Get();
        }
        
        /// <summary>
        /// The query name.
        /// </summary>
        public static string Name = "GetComponentStatus";
             
        /// <summary>
        /// Creates an instance of the invoker.
        /// </summary>
        public static GetComponentStatusInvoker Create()
        {
            return new GetComponentStatusInvoker();
        }
             
        /// <summary>
        /// Sets the argument "Container".
        /// </summary>
        public GetComponentStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets the argument "DefaultState".
        /// </summary>
        public GetComponentStatusInvoker SetDefaultState(Dictionary<string, object> DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }

        /// <summary>
        /// Sets the argument "State".
        /// </summary>
        public GetComponentStatusInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }

        ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the query.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
