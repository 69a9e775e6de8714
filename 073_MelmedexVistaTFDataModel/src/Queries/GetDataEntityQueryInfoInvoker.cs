#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Queries
{
    /// <summary>
    /// InvokerClass for GetDataEntityQueryInfo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        public GetDataEntityQueryInfoInvoker()
        {
        }

        /// <summary>
        /// Query Name
        /// </summary>
        public static string Name = "GetDataEntityQueryInfo";

        /// <summary>
        /// Invokes the GetDataEntityQueryInfo Query.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
        {
            var instance = new GetDataEntityQueryInfoInvoker();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, instance._args);
        }

        /// <summary>
        /// Invokes the GetDataEntityQueryInfo Query and waits for the result.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
        {
            var instance = new GetDataEntityQueryInfoInvoker();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, instance._args).Wait();
        }

        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }

        public GetDataEntityQueryInfoInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetDataEntityQueryInfoInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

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

        /// <summary>
        /// Invokes the GetDataEntityQueryInfo Query and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the GetDataEntityQueryInfo Query and returns and returns the CommandAsyncResult.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
