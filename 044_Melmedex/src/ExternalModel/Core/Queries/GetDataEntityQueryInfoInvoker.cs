/*
 * Generated wrapper that sends the GetDataEntityQueryInfo query with four arguments, stored by key
 * in an argument dictionary: container, entity, query and query arguments. Unlike the other
 * invokers here it registers no Output. The static InvokeAsync therefore returns only the async
 * handle, and InvokeAndWait returns nothing. Create and the chained setters build the same call by
 * hand.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Queries
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetDataEntityQueryInfo";
        /// <summary>
        /// Dispatches without waiting; the returned handle is the only way to learn when the query
        /// has finished.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Blocks the calling thread until the dispatched query completes, then returns nothing.
        /// </summary>
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }

        public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetDataEntityQueryInfoInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        /// <summary>
        /// Query and QueryArguments are typed as object, so no type is checked here; whatever is
        /// set is stored under its key unchanged.
        /// </summary>
        public GetDataEntityQueryInfoInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }
        public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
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
