using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore
{
  public partial class StartPollingCommand
  {
    /// <summary>Starts polling the solution container's running task and waits for the command.</summary>
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
      context.InvokeAsync(new StartPollingCommand { Container = Container }).Wait();
    }
  }
}
