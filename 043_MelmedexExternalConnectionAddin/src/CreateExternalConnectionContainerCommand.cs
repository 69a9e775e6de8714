using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// The purpose of this command is to add a container for the project
    /// </summary>
    [Command("CreateExternalConnectionContainer", Exposure = ExposureLevel.Internal)]
    public class CreateExternalConnectionContainerCommand : ICommand
    {
        /// <summary>
        /// The name of the container
        /// </summary>
        [Parameter]
        public string Name;
        /// <summary>
        /// The created container reference - useful for adding a component to a specific container
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// The Execute method is the main part of a command
        /// This will be the overall functionality of your command
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The type string matches the container type that GetWorkingDirectoryQuery tests
            // against.
            DataObjectContainer newContainerObject = new ExternalConnectionContainer("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer");
            DataContainerReference containerRef = context.Project.AddContainer(newContainerObject, Name, Addin.ContainerKey);

            // CreatedContainer may be absent, so it is only set when the caller supplied it.
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(containerRef);
            }

            // The connection data object is created under a write lock on the new container.
            using(context.ContainerWriteLock(newContainerObject.ContainerReference))
            {
                // The object is not kept in a variable; constructing it with the container is what
                // attaches it.
                var exConnDO = new ExternalConnectionDataObject(Constants.ExternalConnectionReferenceName, newContainerObject);
            }
        }
    }
}
