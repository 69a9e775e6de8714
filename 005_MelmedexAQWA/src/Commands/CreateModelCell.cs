using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.AQWA.DataModel;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    ///  Creates a Model Component in an AQWA system
    /// </summary>
    [Command("CreateModelCell", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
    public class CreateModelCell : ICommand
    {
        /// <summary>
        /// Display name under which the new model container is added to the project.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Optional output; when supplied, it receives the reference of the added model container.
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
            DataObjectContainer modelContainer = CoreAddin.CreateDataContainer("Melmedex.AQWA.CoreAddin:AqwaModel");

            //create the data object within that container
            ModelDataObject gameLink = new ModelDataObject("ModelDataObject", modelContainer);

            //add database to system
            DataContainerReference modelReference = context.Project.AddContainer(modelContainer, Name, AQWACommandsStringConstants.MagicKey);
            // Skipped when the caller passed no output, so the command also runs without one.
            if (CreatedContainer != null)
            {
                // Unlike the analysis command, no external transfer data is registered afterwards.
                CreatedContainer.Set(modelReference);
            }
        }
    }
}
