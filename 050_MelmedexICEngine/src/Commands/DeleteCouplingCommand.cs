/*
 * Removes the coupling between two data containers by passing them to the schematic's
 * coupling-deletion command.
 */
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Registered in the ICEngine namespace with internal exposure.
    /// </summary>
    [Command("DeleteCoupling", Namespace = "ICEngine", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class DeleteCouplingCommand : ICommand
    {
        [Parameter]
        public DataContainerReference CouplingServerContainer;
        [Parameter]
        public DataContainerReference CouplingClientContainer;

        #region Public Functions
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The full context.</param>
        public void Execute(IFullContext context)
        {
            // The client container is passed before the server container, which is the reverse of
            // the order the fields are declared in.
            DeleteContainerCouplingCommand.InvokeAndWait(CouplingClientContainer, CouplingServerContainer);

        }
        #endregion
    }
}
