using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Delete ICE command, run when the ICE cell is deleted. The ICE cell keeps its data in its own container, which
    /// the schematic removes; the system-wide key-grid clean-up runs from Addin.System_Deleted.
    /// </summary>
    [Command("DeleteICEComponent", Namespace = "ICEngine")]
    public class DeleteICEComponentCommand : ICommand
    {
        /// <summary>The container for the ICE component</summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
        }
    }
}
