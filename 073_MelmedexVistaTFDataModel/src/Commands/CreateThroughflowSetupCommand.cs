using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.VistaTF.DataModel.Data;

namespace Melmedex.VistaTF.DataModel.Commands
{
    [Command("CreateThroughflowSetup",Namespace = "Turbo",Exposure = Core.DataSpecs.ExposureLevel.API)]
    ///<summary>
    /// This command class creates a new container for a Setup cell which stores the setup data for the run.
    /// </summary>
    public class CreateThroughflowSetupCommand: ICommand
    {
        /// <summary>
        /// Name of the new container to create.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Return reference to newly created container.
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            // The container is tied to this add-in's assembly and the "VistaTF Setup" type string,
            // which decides what kind of cell it becomes.
            var newContainer = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(DataModelAddin)), "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup");
            // The project may hand back a different name than requested; the returned name is kept
            // but not used further.
            string containerName = context.Project.AddContainer(newContainer, Name, DataModelAddin.ContainerKey).Name;
            // The output is optional, so the reference is only set when a caller asked for it.
            if (CreatedContainer != null)
                CreatedContainer.Set(newContainer.ContainerReference);

            // Objects can only be created in the container while holding its write lock.
            using (context.ContainerWriteLock(newContainer.ContainerReference))
            {
                // Creating the Setup registers it in the container, so the instance is not stored
                // here.
                new Setup(Name + " Source", newContainer);
            }
        }
    }
}
