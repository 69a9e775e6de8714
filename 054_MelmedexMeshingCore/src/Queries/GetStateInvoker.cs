using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.Queries
{
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public partial class GetStateInvoker
  {
    public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
    {
      var invoker   = new GetStateInvoker();
      invoker.SetContainer(Container);
      var State                           = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
      invoker.SetState(State);
      invoker.SetDefaultState(DefaultState);
      context.InvokeAsync(Name, invoker._args);
      return  State;
    }
    public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
    {
      var invoker   = new GetStateInvoker();
      invoker.SetContainer(Container);
      var State                           = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
      invoker.SetState(State);
      invoker.SetDefaultState(DefaultState);
      var           result = context.InvokeAsync(Name, invoker._args);
      result.Wait();
      return        State.Get();
    }
  }
}
