/*
 * Creates an AqwaSetup data container holding a SetupDataObject with its result type set to
 * "Hydrodynamic Diffraction", adds it to the open project under Name, and hands the project's
 * reference back through the optional output.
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
    /// Creates a Hydrodynamic Diffraction Setup Component in an AQWA system
    /// </summary>
    [CommandAttribute("CreateSetupCell", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
    public class CreateSetupCell : ICommand
    {
        [ParameterAttribute]
        public string Name;
        [ParameterAttribute]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            DataObjectContainer dataContainer = CoreAddin.CreateDataContainer("Melmedex.AQWA.CoreAddin:AqwaSetup");
            SetupDataObject setupObject = new SetupDataObject("SetupDataObject", dataContainer);
            // This is set before AddContainer, so the container already holds this value when the
            // project receives it.
            setupObject.ResultType = "Hydrodynamic Diffraction";

            DataContainerReference returnedContainer = context.Project.AddContainer(dataContainer, Name, AQWACommandsStringConstants.MagicKey);

            // If no output is bound, the container is still added and only the reference is
            // discarded.
            if (CreatedContainer != null) CreatedContainer.Set(returnedContainer);
        }
    }
}
