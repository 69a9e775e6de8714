using Melmedex.Core.Commands;

namespace Melmedex.AUTODYN.Commands
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
      private ArgumentDictionary _args = new ArgumentDictionary();

      public static string Name = "GetDataEntityQueryInfo";

      public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
      {
        var invoker = new GetDataEntityQueryInfoInvoker();
        invoker.SetContainer(Container);
        invoker.SetEntity(Entity);
        invoker.SetQuery(Query);
        invoker.SetQueryArguments(QueryArguments);
        
        return context.InvokeAsync(Name, invoker._args);
      }
      
      public static void InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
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
