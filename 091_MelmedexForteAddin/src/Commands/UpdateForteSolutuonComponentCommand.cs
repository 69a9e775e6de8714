using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ForteAddin.Commands
{
    /// <summary>Updates the Forte solution cell: its outputs come from the setup cell's run, so it marks them
    /// generated.</summary>
    [Command("UpdateForteSolutuonComponent")]
    public class UpdateForteSolutuonComponentCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsGenerated(Container);
            }
        }
    }
}
