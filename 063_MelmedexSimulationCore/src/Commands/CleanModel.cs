/*
 * Resets a simulation model container's Mechanical model and the project files that came from it.
 * ExecuteCommand first checks that the editor is not busy. It then looks up the model and
 * connection entities and stops without changes if either is missing or the model id is -1. Next
 * it unregisters the generated transfer file and the setup and solution files, and asks the
 * Mechanical application API to clean the model inside a batch-mode session. Afterwards it clears
 * mesh and assembly files, unregisters files of dependent setups and solutions, and signals
 * downstream containers to refresh. ValidateArguments limits Container to the SimulationModel
 * type.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;

using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities.Collections;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
#pragma warning disable 1591

    [Melmedex.Core.Commands.CommandAttribute(
                "CleanModel",
                Namespace = "Mechanical",
                Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal
                )]
    public partial class CleanModel : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [ParameterAttribute]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            // This check runs before any lookup or unregistering, so if it throws, the project is
            // left as it was.
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

            DataSourceHelper helper = new DataSourceHelper(context);

            DataReference simulationModel = helper.GetEntity(Container, "MechanicalModel");

            if (simulationModel == null)
                return;

            int mechModelIID = DataModelHelper.GetProperty<int>(context, simulationModel, "ModelId");

            // A ModelId of -1 is taken as "no Mechanical model yet", and the command returns
            // before any cleanup.
            if (mechModelIID == -1)
                return;

            DataReference simulationConnectionRef = helper.GetEntity(Container, "SimulationConnection");

            if (simulationConnectionRef == null)
                return;

            // The connection is resolved before any files are unregistered, and it is only used
            // later for the API call.
            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, simulationConnectionRef);

            // Passes the model entity so the generated PMDB object is found in that entity's own
            // container.
            CleanupPMDBData(context, simulationModel, Container);

            CleanSetup.UnregisterAllFiles(context, Container);
            CleanSolution.UnregisterAllFiles(context, Container);

            // Both scopes are disposed right after the API call, so they close before the
            // file-reference cleanup below runs.
            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, Container, true))
            using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(simulationModel))
                connection.MechanicalApplicationApi.CleanModel(mechModelIID);

            CleanupAllFileReferences(context);
            StateHelper.SignalRefreshedOnAllDownstreamMechanicalContainers(context, Container);
        }
        private void CleanupAllFileReferences(IFullContext context)
        {
            // With a direct cast, a non-null object of another type throws InvalidCastException,
            // while a null result just skips the mesh and assembly clearing.
            DataObjectContainer modelContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey);

            if (modelContainer != null)
            {
                Addin.ClearMeshData(modelContainer, context);
                Addin.ClearModelAssemblyFiles(context, modelContainer);
            }

            // Cleanup the setup(s) and solution(s)
            IEnumerable<DataContainerReference> setups = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSetup");
            // Records each setup that was cleaned, so the solution pass only touches solutions fed
            // by one of these setups.
            List<DataContainerReference> cleanedUpSetups = new List<DataContainerReference>();

            foreach (DataContainerReference simSetupReference in setups)
            {
                // Each source list is scanned for this command's Container; a setup that draws
                // from it gets its files unregistered.
                SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, simSetupReference);

                foreach (KeyValuePair<string, List<DataContainerReference>> item in sources)
                {
                    foreach(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerRef in item.Value)
                    {
                        if (containerRef.Equals(Container))
                        {
                            CleanSetup.UnregisterAllFiles(context, simSetupReference);
                            cleanedUpSetups.Add(simSetupReference);
                        }
                    }
                }
            }

            IEnumerable<DataContainerReference> solutions = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution");

            foreach (DataContainerReference simSolutionReference in solutions)
            {
                SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, simSolutionReference);

                foreach (KeyValuePair<string, List<DataContainerReference>> item in sources)
                {
                    foreach (DataContainerReference containerRef in item.Value)
                    {
                        // For example, if solution B lists setup S among its sources and S was
                        // cleaned above, B's files are unregistered; the break stops checking the
                        // remaining cleaned setups for that source reference.
                        foreach (DataContainerReference cleanedUpContainer in cleanedUpSetups)
                        {
                            if (containerRef.Equals(cleanedUpContainer))
                            {
                                CleanSolution.UnregisterAllFiles(context, simSolutionReference);
                                break;
                            }
                        }
                    }
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);

            // Only a SimulationModel container passes; an enhanced-model container is handled by
            // CleanEnhancedModel.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Finds the generated PMDB data object in the model's container, unregisters its transfer
        /// file if one is set, and then clears the TransferFile property.
        /// </summary>
        public static void CleanupPMDBData(IFullContext context, DataReference modelRef, DataContainerReference container)
        {
            SimulationModelGeneratedPMDBDataObject generatedPMDBData = DataTransferHelper.FindSimulationModelGeneratedPMDBDataObject(context, modelRef.Container);

            DataReference pmdbFileRef = DataModelHelper.GetProperty<DataReference>(context, generatedPMDBData.GetDataReference(), "TransferFile");

            if (pmdbFileRef != null)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, pmdbFileRef, true, true);
            }

            // The property is set to null whether or not a file was registered, so afterwards it
            // is null on both paths.
            DataModelHelper.SetProperty<DataReference>(context, generatedPMDBData.GetDataReference(), "TransferFile", null);
        }
        public static void Call(IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            // This is a static shortcut that builds the command with the given container and
            // executes it.
            new CleanModel { Container = container }.Execute(context);
        }
#pragma warning restore 1591
    }
}
