/*
 * Builds the argument set for the GetDataEntityQueryInfo query and sends it through the query
 * context. Create returns an empty builder. Each Set method stores its value under the parameter's
 * name and returns the same builder, so calls can be chained before InvokeAsync or InvokeAndWait
 * dispatches by Name.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core
{
  public partial class GetDataEntityQueryInfoInvoker
  {
    public static string 				        Name = "GetDataEntityQueryInfo";

    private ArgumentDictionary _args = new ArgumentDictionary();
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



    /// <summary>
    /// Query and QueryArguments are typed as plain objects and are passed on exactly as given.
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


    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
      var result = context.InvokeAsync(Name, _args);
      result.Wait();
    }
    public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
      return context.InvokeAsync(Name, _args);
    }
  }
}
