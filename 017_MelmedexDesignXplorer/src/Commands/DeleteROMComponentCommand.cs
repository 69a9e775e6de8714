using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands {
    /// <summary>
    /// Delete a ROM container
    /// This command is called when a ROM system is removed from the Schematic
    /// </summary>
    [Command("DeleteROMComponent", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Scripting)]
    public partial class DeleteROMComponentCommand : ICommand {

        /// <summary>
        /// Identifies the component whose system is being removed.
        /// </summary>
        [Parameter()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// Removal is delegated to ResetROMComponentCommand, which runs to completion before this
        /// command returns, so removing a system leaves the same state as resetting its component.
        /// </summary>
        public void Execute(IFullContext context) {
            ResetROMComponentCommand.InvokeAndWait(context, Container);
        }
    }
}
