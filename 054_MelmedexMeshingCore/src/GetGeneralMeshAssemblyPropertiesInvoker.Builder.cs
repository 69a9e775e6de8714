/*
 * Builds and dispatches a call to the GetGeneralMeshAssemblyProperties query. That query's
 * Execute, in DataEntityQueries.cs, reads the keys "Container" and "DataEntity" that the Set
 * methods write into _args.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core
{
  public partial class GetGeneralMeshAssemblyPropertiesInvoker
  {
    public static string 				        Name = "GetGeneralMeshAssemblyProperties";

    private ArgumentDictionary _args = new ArgumentDictionary();
    public static GetGeneralMeshAssemblyPropertiesInvoker Create()
    {
      return new GetGeneralMeshAssemblyPropertiesInvoker();
    }

    public GetGeneralMeshAssemblyPropertiesInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }



    public GetGeneralMeshAssemblyPropertiesInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
    {
      _args["DataEntity"] = DataEntity;
      return this;
    }


    /// <summary>
    /// Blocks until the query finishes and returns nothing. The entity reference arrives only
    /// through the Output given to SetDataEntity.
    /// </summary>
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
