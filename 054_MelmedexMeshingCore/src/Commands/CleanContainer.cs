/*
 * Cleans the meshing model behind a given container. The container reference resolves to its
 * source SimulationModel, which supplies a MechanicalModel entity whose ModelId identifies the
 * model and a SimulationConnection entity that gives access to the meshing API. CleanModel runs
 * inside a batch-mode helper scope. ValidateArguments only checks the container type prefix, and
 * ExecuteCommand does the rest of the checking.
 */
using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.Meshing.Core.Commands
{
    [Command("CleanContainer", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Clean")]
    public class CleanContainer : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            var dataSourceHelper = new DataSourceHelper(context);
            // A null result means no source SimulationModel was found, which is an error rather
            // than a silent no-op.
            var simulationModel = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Meshing.Core.Addin:SimulationModel");
            if (simulationModel == null)
            {
                throw new InvalidOperationException(Message.Format("Cannot find model container for {0}", Container.Name));
            }

            var mechanicalModelRef = dataSourceHelper.GetEntity(simulationModel, "MechanicalModel");
            if (mechanicalModelRef == null)
            {
                // Without a MechanicalModel entity there is no model to clean, so the command ends
                // quietly.
                return;
            }
            var modelId = DataModelHelper.GetProperty<int>(context, mechanicalModelRef, "ModelId");
            // A ModelId of -1 is treated as absent, so no clean is attempted.
            if(modelId == -1)
            {
                return;
            }

            var simulationConnectionRef = dataSourceHelper.GetEntity(simulationModel, "SimulationConnection");
            if(simulationConnectionRef is null)
            {
                return;
            }
            var simulationConnection = Addin.GetSimulationConnectionObject(context, simulationConnectionRef);

            // The helper is disposed when the block exits, including when CleanModel throws.
            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, simulationModel, true))
            {
                // The resolved source SimulationModel is cleaned, whichever meshing container
                // type was passed in and accepted by validation.
                if(context.Project.GetContainerType(simulationModel) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    simulationConnection.MeshingApplicationApi.CleanModel(modelId);
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // Any container type starting with this prefix passes here, but ExecuteCommand only
            // cleans when the resolved source has the exact SimulationModel type.
            var modelType = context.Project.GetContainerType(Container);
            if (!modelType.StartsWith("Melmedex.Meshing.Core.Addin"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
