/*
 * Creates an AqwaResults data container holding a ResultsDataObject, adds it to the open project
 * under Name, and hands the project's reference back through the optional output.
 */
using Melmedex.AQWA.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Creates a Results Component in an AQWA system
    /// </summary>
    [CommandAttribute("CreateResultsCell", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
    public class CreateResultsCell : ICommand
    {
        [ParameterAttribute]
        public string Name;
        [ParameterAttribute]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            DataObjectContainer dataContainer = CoreAddin.CreateDataContainer("Melmedex.AQWA.CoreAddin:AqwaResults");
            ResultsDataObject resultsObject = new ResultsDataObject("ResultsDataObject", dataContainer);

            // The project's returned reference, not the local container, is what callers receive.
            DataContainerReference returnedContainer = context.Project.AddContainer(dataContainer, Name, AQWACommandsStringConstants.MagicKey);

            // If no output is bound, the container is still added and only the reference is
            // discarded.
            if (CreatedContainer != null) CreatedContainer.Set(returnedContainer);
        }
    }
}
