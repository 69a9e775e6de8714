/*
 * Creates a project container of the SimulationEnhancedModel type under the given name and gives
 * it a ContainerConnections data object. The new container's reference is returned through the
 * output parameter when the caller supplies one.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Creates the container of a Section Data (enhanced model) cell, with the record of the
    /// connections to the cells whose section data it takes.
    /// </summary>
    [Command("CreateEnhancedModelContainer", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class CreateEnhancedModelContainer : CommandHelper
    {
        [Parameter]
        public string Name;

        [Parameter]
        public DataReference System;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        [Parameter(IsOptional = true)]
        public SystemPropertyDictionary AllSystemProperties;

        public override void ExecuteCommand(IFullContext context)
        {
            DataObjectContainer newContainer = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel");
            // The container is added to the project under the caller's name, and the reference
            // returned here is what the caller receives.
            DataContainerReference dcref = context.Project.AddContainer(newContainer, Name, SimulationStringConstants.szMagicKey);
            // The connections record is created inside the new container's data object, so the
            // cell holds it from creation onward.
            SimDataModelHelper.CreateDataObject<ContainerConnections>(context, EnhancedModelComponent.ContainerConnections, newContainer);
            // A caller that passes no output still gets the container added, but receives no
            // reference to it.
            if (CreatedContainer != null)
                CreatedContainer.Set(dcref);
        }
    }
}
