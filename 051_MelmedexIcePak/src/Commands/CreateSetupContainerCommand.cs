/*
 * Creates a setup-type data container in the current project under the given name. While holding
 * that container's write lock, it adds a setup data object and an IcePak project data object. It
 * then hands the new container's reference to the output parameter.
 */
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.IcePak.DataModel;
using static Melmedex.IcePak.Core.Addin;

namespace Melmedex.IcePak.Commands
{
    [Command("CreateSetupContainer", Exposure = ExposureLevel.Documented)]
    public class CreateSetupContainerCommand : ICommand
    {
        /// <summary>
        /// Becomes the name of the new container when it is added to the project.
        /// </summary>
        [Parameter]
        public System.String Name;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;


        /// <summary>
        /// This function is called when the command is executed in the project.
        /// </summary>
        /// <param name="context">A full context, with write permission, in the current project</param>
        public void Execute(IFullContext context)
        {
            DataObjectContainer dataObjectContainer = new DataObjectContainer(ContainerInfo.SetupContainerType);
            // AddContainer has to run before the lock is taken, because ContainerWriteLock needs
            // the reference it returns.
            DataContainerReference containerRef = context.Project.AddContainer(dataObjectContainer, Name, IcepakContainerKey);
            using (context.ContainerWriteLock(containerRef))
            {
                // Neither new object is kept in a local. Each one is built against
                // dataObjectContainer while the write lock is held, and the using block releases
                // the lock even if a constructor throws.
                new SetupDataObject("SetupDataObject", dataObjectContainer);
                new IcePakProjectDataObject("IcePakProject", dataObjectContainer);
            }

            // This runs after the lock is released, so the reference goes out only once the
            // container is populated.
            CreatedContainer.SetIfNotNull(containerRef);
            return;
        }
    }
}
