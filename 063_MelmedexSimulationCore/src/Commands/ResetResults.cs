using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex;
using static Melmedex.Simulation.Core.ExternalProcessHandlers;
using DataReference = Melmedex.Core.DataModel.DataReference;
using Melmedex.ProjectSchematic;
using CommandUtilities = Melmedex.Addins.Infrastructure.CommandUtilities;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;
using IContext = Melmedex.Core.IExecutionContext;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Resets the analysis solution
    /// </summary>
    [Command("ResetResults", Namespace = "Mechanical", Exposure = ExposureLevel.Hidden)]
    public class ResetResults : CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The simulation container from which the command is invoked
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Method to modify the mechanical file when a analysis solution containers is reset
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            IContext contextCoreInstance = context;
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataContainerReference sourceContainer = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            // A missing model container is an error, while the later missing model, connection or
            // id checks return silently and leave the project unchanged.
            if (sourceContainer == null)
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot find model container for '{0}", Container.Name));
            }
            DataReference mechanicalModel = dataSourceHelper.GetEntity(sourceContainer, "MechanicalModel");
            if (mechanicalModel == null)
            {
                return;
            }
            int modelId = StaticHelpers.DataModelHelper.GetProperty<int>(context, mechanicalModel, "ModelId");
            // A model id of -1 means no mechanical model exists yet, so there are no results to
            // clear.
            if (modelId == -1)
            {
                return;
            }
            bool isResetNotRequired = StaticHelpers.DataModelHelper.GetProperty<bool>(context, mechanicalModel, "IsResetNotRequired");
            if (isResetNotRequired)
            {
                return;
            }
            DataReference simulationConnection = dataSourceHelper.GetEntity(sourceContainer, "SimulationConnection");
            if (simulationConnection == null)
            {
                return;
            }
            SimulationConnection simulationConnectionObject = Addin.GetSimulationConnectionObject(context, simulationConnection);
            // The helper is disposed when this block exits, including on the early return below,
            // so every path that reaches the mechanical application releases it.
            using (StartAndInitializeSimulationBatchModeHelper startMechanicalBatchModeHelper = new StartAndInitializeSimulationBatchModeHelper(context, sourceContainer, true))
            {
                // Only a results container can be reset; any other type returns after the helper
                // has started and is released without touching results.
                if (context.Project.GetContainerType(Container) != "Melmedex.Simulation.Core.Addin:SimulationResults")
                {
                    return;
                }
 
                DataReference solution = dataSourceHelper.GetEntity(Container, dataSourceHelper.GetSimulationSolutionEntityType(Container));
                int resultId = StaticHelpers.DataModelHelper.GetProperty<int>(context, solution, "ResultId");

                // Results are cleared in the mechanical application first, then the parameters and
                // derived data that depended on them are removed.
                simulationConnectionObject.MechanicalApplicationApi.ResetResults(resultId);
                ParameterHelper.RemoveParametersForContainer(context, Container, simulationConnection);

                StateSignaling.SignalRefreshed(context, Container);
                //Deleting external model files associated with the simulation part
                ExternalModelOutputProviderHelper.ResetExternalModelOutputReleatedData(contextCoreInstance, Container);

                CleanResults.CleanupStlData(context, Container);

                // The step status is read after the cleanup so the new status reflects the reset;
                // states other than UpToDate and Attention are left as they are.
                State externalState = StateHelper.GetCellState(context, solution.Container);
                if (externalState == State.UpToDate)
                {
                    DataReference generatedData = dataSourceHelper.GetEntity(Container, dataSourceHelper.GetSimulationResultsEntityType(Container));
                    // An up-to-date step is marked as no longer having generated outputs, so the
                    // project shows that results need regenerating.
                    StateHelper.SetCellOutputsGenerated(context, generatedData, null, false, null);
                    // A system that supplies external model output over a result-to-model link
                    // also signals modified, so linked steps see the change.
                    if (ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(context, Container) && ExternalModelOutputProviderHelper.HasResultToModelLinkConnection(context, Container))
                    {
                        StateSignaling.SignalModified(context, Container);
                    }
                }
                else if (externalState == State.Attention)
                {
                    DataReference generatedData = dataSourceHelper.GetEntity(Container, dataSourceHelper.GetSimulationResultsEntityType(Container));
                    // A step already needing attention keeps that status, applied to the results
                    // entity.
                    StateHelper.SetCellAttentionRequired(context, generatedData, null, false, null);
                }
            }
        }

        /// <summary>
        /// Method to validate command arguments
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            // Containers of any other type are rejected before execution begins.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));               
            }
        }

        #region FilesThatAreGoingToBeDeleted
        /// <summary>
        /// Gets the files that are going to be deleted by this command.
        /// </summary>
        public override IEnumerable<string> FilesThatAreGoingToBeDeleted
        {
            get
            {
                // Reports the external model files that the reset of external output data will
                // remove.
                return ExternalModelOutputProviderHelper.ReturnFilesThatAreGoingToBeDeleted(Melmedex.Core.Commands.CurrentContext.AsCommandContext, Container);
            }
        }
        #endregion
    }
}
