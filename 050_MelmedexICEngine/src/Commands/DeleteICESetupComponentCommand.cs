using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Delete ICE Setup command, run when the ICE Solver Setup cell is deleted: a key-grid slave takes its paired
    /// system with it and both are unpaired (Addin.deleteSlaveSystem).
    /// </summary>
    [Command("DeleteICESetupComponent", Namespace = "ICEngine")]
    public class DeleteICESetupComponentCommand : ICommand
    {
        /// <summary>The container for the ICE Setup component</summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            DataReference setupRef;
            using (context.ContainerReadLock(Container))
            {
                setupRef = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
            }
            Addin.deleteSlaveSystem(context, setupRef, Container);
        }
    }
}
