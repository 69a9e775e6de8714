/*
 * Builds the call to the query class GetSimulationGeneratedMeshQuery. Dispatch goes by the name in
 * that class's Query attribute, "GetSimulationGeneratedMesh", which Name matches, not by the class
 * name. The result comes back through the Output given to SetDataEntity.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core
{
  public partial class GetSimulationGeneratedMeshInvoker
  {
    public static string 				        Name = "GetSimulationGeneratedMesh";

    private ArgumentDictionary _args = new ArgumentDictionary();
    public static GetSimulationGeneratedMeshInvoker Create()
    {
      return new GetSimulationGeneratedMeshInvoker();
    }

    public GetSimulationGeneratedMeshInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }



    public GetSimulationGeneratedMeshInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
    {
      _args["DataEntity"] = DataEntity;
      return this;
    }


    /// <summary>
    /// Blocks until the query has run; the value is read from the Output afterwards.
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
