/*
 * Fluent builder for the GetMeshProperties query. It stores a container and a result Output, then
 * dispatches by Name. Its namespace differs from the other meshing invokers, so callers need that
 * namespace imported.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.Meshing.Core.Meshing.Queries
{
  public partial class GetMeshPropertiesInvoker
  {
    public static string 				        Name = "GetMeshProperties";

    private ArgumentDictionary _args = new ArgumentDictionary();
    public static GetMeshPropertiesInvoker Create()
    {
      return new GetMeshPropertiesInvoker();
    }

    public GetMeshPropertiesInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }



    /// <summary>
    /// The query writes its answer into this Output; InvokeAndWait itself returns nothing.
    /// </summary>
    public GetMeshPropertiesInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
    {
      _args["DataEntity"] = DataEntity;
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
