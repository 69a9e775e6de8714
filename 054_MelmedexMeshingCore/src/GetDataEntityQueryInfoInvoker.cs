using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core
{
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public partial class GetDataEntityQueryInfoInvoker
  {
    public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
    {
      var invoker   = new GetDataEntityQueryInfoInvoker();
      invoker.SetContainer(Container).SetEntity(Entity).SetQuery(Query).SetQueryArguments(QueryArguments);
      return         context.InvokeAsync(Name, invoker._args);
    }
    public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
    {
      var invoker   = new GetDataEntityQueryInfoInvoker();
      invoker.SetContainer(Container).SetEntity(Entity).SetQuery(Query).SetQueryArguments(QueryArguments);
      var           result = context.InvokeAsync(Name, invoker._args);
      result.Wait();
    }
  }
}
