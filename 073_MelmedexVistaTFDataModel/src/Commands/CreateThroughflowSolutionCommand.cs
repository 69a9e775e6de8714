using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.VistaTF.DataModel.Data;

namespace Melmedex.VistaTF.DataModel.Commands
{
    [Command("CreateThroughflowSolution", Namespace = "Turbo", Exposure = Core.DataSpecs.ExposureLevel.API)]
    ///<summary>
    /// This command class creates a Solution cell which is used to run the Vista TF
    /// solver and store the results (or a least the filename of the results).
    /// </summary>
    public class CreateThroughflowSolutionCommand : ICommand
    {
        /// <summary>
        /// Name for new container
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Returns a reference to the newly created container.
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            // Same pattern as the setup command, but the "VistaTF Solution" type string makes this
            // a Solution cell.
            var newContainer = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(DataModelAddin)), "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution");
            string containerName = context.Project.AddContainer(newContainer, Name, DataModelAddin.ContainerKey).Name;
            // The output is optional; it is set before the data objects are added.
            if (CreatedContainer != null)
                CreatedContainer.Set(newContainer.ContainerReference);
            using (context.ContainerWriteLock(newContainer.ContainerReference))
            {
                // Constructing these objects adds them to the container, which must be
                // write-locked at this point.
                new Solution(Name + " Source", newContainer);
                // The options entity uses a fixed name, so every Solution container holds exactly
                // one entity under that name.
                new SolutionOptionsDataEntity("SolutionOptionsDataEntity", newContainer);
            }
        }
    }
}
