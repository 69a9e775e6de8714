namespace Melmedex.MSExcel.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    using Melmedex.MSExcel.DataModel;

    /// <summary>
    /// Invoker for query "GetDataEntityInfoQuery".
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityInfoQueryInvoker
    {
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var inv = new GetDataEntityInfoQueryInvoker();
            inv.SetContainer(Container);
            inv.SetEntity(Entity);
            inv.SetQuery(Query);
            inv.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, inv._args);
        }

        /// <summary>
        /// Invokes the query and waits.
        /// </summary>
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var inv = new GetDataEntityInfoQueryInvoker();
            inv.SetContainer(Container);
            inv.SetEntity(Entity);
            inv.SetQuery(Query);
            inv.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, inv._args).Wait();
        }
        
        /// <summary>
        /// The query name.
        /// </summary>
        public static string Name = "GetDataEntityInfoQuery";
             
        /// <summary>
        /// Creates an instance of the invoker.
        /// </summary>
        public static GetDataEntityInfoQueryInvoker Create()
        {
            return new GetDataEntityInfoQueryInvoker();
        }
             
        /// <summary>
        /// Sets the argument "Container".
        /// </summary>
        public GetDataEntityInfoQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets the argument "Entity".
        /// </summary>
        public GetDataEntityInfoQueryInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        /// <summary>
        /// Sets the argument "Query".
        /// </summary>
        public GetDataEntityInfoQueryInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }

        /// <summary>
        /// Sets the argument "QueryArguments".
        /// </summary>
        public GetDataEntityInfoQueryInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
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
