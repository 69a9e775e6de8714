/*
 * Checks a simulation model container and, when that check passes, may mark it as modified. The
 * command looks up the container's "MechanicalModel" entity and signals the container only when
 * that entity exists and is not in the middle of an enhanced coupled update.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("ModelCouplingClientReadyForUpdate", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "ModelCouplingClientReadyForUpdate")]
    public class ModelCouplingClientReadyForUpdate : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;
        public override void ExecuteCommand(IFullContext context)
        {
            var Helper = new DataSourceHelper(context);
            var mechanicalModel = Helper.GetEntity(Container, "MechanicalModel");
            // Two cases send no signal: no entity was found, or its
            // IsProcessingEnhancedModelCoupledUpdate property is true.
            if(mechanicalModel!=null && !DataModelHelper.GetProperty<bool>(context, mechanicalModel, "IsProcessingEnhancedModelCoupledUpdate"))
            {                
                StateSignaling.SignalModified(context, Container);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // The container type must match the SimulationModel type string exactly; any other
            // type throws, and the message reports the type it found.
            if(context.Project.GetContainerType(Container)!= "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("The Container parameter must be of type {0}.  It is of type {1}", "Melmedex.Simulation.Core.Addin:SimulationModel", context.Project.GetContainerType(Container)));
            }
        }
    }
}
