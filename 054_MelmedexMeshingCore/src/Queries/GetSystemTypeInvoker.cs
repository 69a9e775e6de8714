using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.Queries
{
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public partial class GetSystemTypeInvoker
  {
    public static Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      var invoker   = new GetSystemTypeInvoker();
      invoker.SetContainer(Container);
      var PropertiesEntities              = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
      invoker.SetPropertiesEntities(PropertiesEntities);
      context.InvokeAsync(Name, invoker._args);
      return  PropertiesEntities;
    }
    public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      var invoker   = new GetSystemTypeInvoker();
      invoker.SetContainer(Container);
      var PropertiesEntities              = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
      invoker.SetPropertiesEntities(PropertiesEntities);
      var           result = context.InvokeAsync(Name, invoker._args);
      result.Wait();
      return        PropertiesEntities.Get();
    }
  }
}
