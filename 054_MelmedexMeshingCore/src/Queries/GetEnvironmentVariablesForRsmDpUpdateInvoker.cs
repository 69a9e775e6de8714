using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.Queries
{
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public partial class GetEnvironmentVariablesForRsmDpUpdateInvoker
  {
    public static Output<System.Collections.ObjectModel.ReadOnlyCollection<string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      var invoker   = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
      invoker.SetContainer(Container);
      var Environment                     = new Output<System.Collections.ObjectModel.ReadOnlyCollection<string>>();
      invoker.SetEnvironment(Environment);
      context.InvokeAsync(Name, invoker._args);
      return  Environment;
    }
    public static System.Collections.ObjectModel.ReadOnlyCollection<string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      var invoker   = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
      invoker.SetContainer(Container);
      var Environment                     = new Output<System.Collections.ObjectModel.ReadOnlyCollection<string>>();
      invoker.SetEnvironment(Environment);
      var           result = context.InvokeAsync(Name, invoker._args);
      result.Wait();
      return        Environment.Get();
    }
  }
}
