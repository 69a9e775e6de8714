using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEMCFD
{
    /// <summary>
    /// A command which refreshes the project data represented by the Container.
    /// </summary>
    [Command("Update")]
    public class UpdateCommand : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        /// <summary>
        /// The project data container to refresh.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // The refresh is run and waited on before this command returns.
            RefreshInvoker.InvokeAndWait(context, Container, true, null);
        }
    }
}
