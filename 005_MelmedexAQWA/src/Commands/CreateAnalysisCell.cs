using Melmedex.AQWA.Commands.DataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.AQWA.DataModel;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    ///  Creates an Analysis Component in an AQWA system
    /// </summary>
    [Command("CreateAnalysisCell", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
    public class CreateAnalysisCell : ICommand
    {
        /// <summary>
        /// Display name under which the new container is added to the project.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Optional output; when the caller supplies it, it receives the reference of the added
        /// container.
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="context">Object providing business logic context information and capabilities for storing command output</param>
        public void Execute(IFullContext context)
        {
            //Create a new container for the Analysis/Model Cell
            DataObjectContainer analysisContainer = CoreAddin.CreateDataContainer("Melmedex.AQWA.CoreAddin:AqwaSolution");

            //create the data object within that container
            SolutionDataObject gameLink = new SolutionDataObject("SolutionDataObject", analysisContainer);

            //add database to system
            DataContainerReference analysisReference = context.Project.AddContainer(analysisContainer, Name, AQWACommandsStringConstants.MagicKey);
            // The output is optional, so it is filled only when the caller passed one.
            if (CreatedContainer != null)
            {
                // Set before the transfer setup below, so the caller has the reference even if
                // that step fails.
                CreatedContainer.Set(analysisReference);
            }

            //register data used for external files transfer
            using (context.ContainerWriteLock(analysisContainer.ContainerReference))
            {
                // Constructed under the container's write lock, taken only after the container was
                // added, since the lock is keyed by its container reference.
                ExternalDataSetupForAqwaTransferProvider analysisTransfer = new ExternalDataSetupForAqwaTransferProvider("ExternalDataSetupForAqwa", analysisContainer);
            }
        }
    }
}
