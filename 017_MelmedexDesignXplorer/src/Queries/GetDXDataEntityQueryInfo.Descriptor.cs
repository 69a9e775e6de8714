namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDXDataEntityQueryInfoInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
        {
            var self = new GetDXDataEntityQueryInfoInvoker();
            self.SetContainer(Container);
            self.SetEntity(Entity);
            self.SetQuery(Query);
            self.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, self._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
        {
            var self = new GetDXDataEntityQueryInfoInvoker();
            self.SetContainer(Container);
            self.SetEntity(Entity);
            self.SetQuery(Query);
            self.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, self._args).Wait();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetDXDataEntityQueryInfoInvoker() { }
        public static GetDXDataEntityQueryInfoInvoker Create()
        {
            return new GetDXDataEntityQueryInfoInvoker();
        }
        public GetDXDataEntityQueryInfoInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetDXDataEntityQueryInfoInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        public GetDXDataEntityQueryInfoInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }
        public GetDXDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "GetDXDataEntityQueryInfo";
    }
}
