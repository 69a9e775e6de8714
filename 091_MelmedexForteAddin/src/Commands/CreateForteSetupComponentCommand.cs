/*
 * Adds a new settings container to the project under the given name. Then, under a write lock on
 * that container, it creates a ForteSetupData and a ForteAddinResultsProvider inside it. Finally
 * it returns the reference that the project gave back for the container.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;

using Melmedex.ForteAddin.Data;

namespace Melmedex.ForteAddin.Commands
{
    using Core = Melmedex.Core;

    [Core.Commands.Command("CreateForteSetupComponen")]
    public class CreateForteSetupComponentCommand : ICommand
    {
        [Core.Commands.Parameter]
        public string Name;

        [Core.Commands.Parameter]
        public Core.Commands.Output<Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
		{
            // Container containing settings
            DataObjectContainer settingsContainer = new DataObjectContainer("Melmedex.ForteAddin.Addin:ForteSetupContainer");
            DataContainerReference containerReference = context.Project.AddContainer(settingsContainer, this.Name, Addin.key);

            // The lock is taken only after AddContainer, so the container's reference is used.
            // Both constructors below receive the container and run while the lock is held.
            using (((Core.Commands.IWriteLockContainer)context).ContainerWriteLock(settingsContainer.ContainerReference))
            {
                new ForteSetupData("ForteSetupData", settingsContainer);
                new ForteAddinResultsProvider("ForteSolution", settingsContainer);
            }

            Output.SetIfNotNull(CreatedContainer, containerReference);
        }
    }
}
