/*
 * Fluent builder for the GetMeshingImportOptions query. Besides the container and the result
 * Output, it can pass a Name that narrows which MeshingImportOptions entity is returned.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core
{
  public partial class GetMeshingImportOptionsInvoker
  {
    public static string 				        Name = "GetMeshingImportOptions";

    private ArgumentDictionary _args = new ArgumentDictionary();
    public static GetMeshingImportOptionsInvoker Create()
    {
      return new GetMeshingImportOptionsInvoker();
    }

    public GetMeshingImportOptionsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }



    /// <summary>
    /// Inside this method the parameter Name hides the static Name field, but the key is the
    /// literal "Name", the query's optional filter. The query declares Default = null for it, which
    /// makes it accept the first entity of the type.
    /// </summary>
    public GetMeshingImportOptionsInvoker SetName(string Name)
    {
      _args["Name"] = Name;
      return this;
    }



    public GetMeshingImportOptionsInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
    {
      _args["DataEntity"] = DataEntity;
      return this;
    }


    /// <summary>
    /// Here Name is the static query name, since no parameter hides it.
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
