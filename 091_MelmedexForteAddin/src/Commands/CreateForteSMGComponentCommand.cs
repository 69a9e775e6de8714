/*
 * Builds the Forte SMG cell's storage. A new container of the addin's SMG container type is added
 * to the project under Name and the addin's key. Its ForteSMGData entity is then created inside it
 * while the container's write lock is held.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ForteAddin.Core;
using Melmedex.ForteAddin.Data;

namespace Melmedex.ForteAddin.Commands
{
    /// <summary>Creates the Forte SMG cell's container with its ForteSMGData entity, as CreateForteSetupComponentCommand
    /// creates the setup cell's.</summary>
    [Command("CreateForteSMGComponent")]
    public class CreateForteSMGComponentCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = new DataObjectContainer(AddinConstants.SMGContainer);
            DataContainerReference containerReference = context.Project.AddContainer(container, Name, Addin.key);
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                // The entity is made only after AddContainer has placed the container in the
                // project.
                new ForteSMGData("ForteSMGData", container);
            }
            // Set only when the caller passed an output.
            Output.SetIfNotNull(CreatedContainer, containerReference);
        }
    }
}
