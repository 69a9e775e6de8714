using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using CommandArguments = Melmedex.Core.Commands.ArgumentDictionary;

namespace Melmedex.CFX.CFDPost.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        private CommandArguments _args = new CommandArguments();

        public static string Name = "GetDataEntityQueryInfo";

        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, invoker._args);
        }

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
