using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Commands
{
    internal partial class SwitchSolutionToBackgroundModeCommand
    {
        /// <summary>Moves the container's foreground update to the background and waits for the switch.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new SwitchSolutionToBackgroundModeCommand { Container = Container }).Wait();
        }
    }
}
