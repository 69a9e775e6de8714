using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core
{
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public partial class GetMechanicalMeshFileInvoker
  {
    public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      var invoker   = new GetMechanicalMeshFileInvoker();
      invoker.SetContainer(Container);
      var DataEntity                      = new Output<Melmedex.Core.DataModel.DataReference>();
      invoker.SetDataEntity(DataEntity);
      context.InvokeAsync(Name, invoker._args);
      return  DataEntity;
    }
    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      var invoker   = new GetMechanicalMeshFileInvoker();
      invoker.SetContainer(Container);
      var DataEntity                      = new Output<Melmedex.Core.DataModel.DataReference>();
      invoker.SetDataEntity(DataEntity);
      var           result = context.InvokeAsync(Name, invoker._args);
      result.Wait();
      return        DataEntity.Get();
    }
  }
}
