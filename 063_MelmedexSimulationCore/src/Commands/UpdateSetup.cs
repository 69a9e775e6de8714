/*
 * Runs a setup update for a simulation setup container. It refreshes the container, starts and
 * initializes the external editor in batch mode, and passes the container's data sources to a
 * BranchProcessor. It then asks the editor to update the setup environment, generates transfer
 * data and sets the cell state. When CanShutdownBatchModeMechanicalEditor permits, given the
 * remaining downstream containers, the editor's database is saved and the editor is closed. On
 * failure, a license error closes the editor without saving, while other errors save and close
 * only in terminable batch mode; the exception is rethrown either way.
 */
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;
using Mechanical = Melmedex.Simulation.Core;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Registered as a command in the Mechanical namespace with development exposure.
    /// </summary>
    [Command("UpdateSetup", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Development)]
    public class UpdateSetup : CommandHelper
    {
        /// <summary>
        /// The setup container to update; ValidateArguments rejects any container whose type is not
        /// the simulation setup type.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Containers still waiting for update after this one; passed to the shutdown check each
        /// time the command considers closing the batch-mode editor.
        /// </summary>
        [Parameter]
        public System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

        /// <summary>
        /// Optional and may be null; it is forwarded to the refresh and the process start, and the
        /// license ids read from it fall back to empty strings.
        /// </summary>
        [Parameter(Default = null, IsOptional = true)]
        public UpdateOptions UpdateOptions;

        public override void ExecuteCommand(IFullContext context)
        {
            try
            {
                // Progress monitoring stays disabled for the whole update; the using block
                // disposes the helper even when an exception reaches the outer catch.
                using (new DisableProgressMonitorHelper(false, false, context))
                {
                    //Check whether update is possible at all
                    Mechanical.Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

                    // The active design point is queried only to include it in the trace message.
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Updating setup container " + Container + " in design point " + GetActiveDesignPointQuery.InvokeAndWait(context) + ".");

                    var dataSourceHelper = new DataSourceHelper(context);

                    // The simulation model container is the source of Container with the
                    // SimulationModel type; it holds the connection entity and is the container
                    // whose editor gets started and closed.
                    DataContainerReference simulationModelContainer = dataSourceHelper.GetSourceContainer(Container,
                         "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                    //1. Refresh the container to make sure upstream containers are in updated state
                    using (new StateHelper.SetEventSynchronousStateEventsHelper(simulationModelContainer))
                    {
                        // The refresh runs inside a state-events helper on the model container, so
                        // the cell state read next reflects the refresh.
                        RefreshSetup.InvokeAndWait(context, Container, null, true, null, UpdateOptions);
                    }

                    var SimContainerState = StateHelper.GetCellState(context, Container);
                    // An error state after the refresh ends the command without an exception,
                    // without starting the editor and without saving.
                    if (SimContainerState.Equals(State.Error))
                    {
                        return;
                    }

                    var simModelStorageObject = dataSourceHelper.GetEntity(Container, "MechanicalModel");
                    var simConnectionDataObject = dataSourceHelper.GetEntity(simulationModelContainer, "SimulationConnection");

                    // The connection object is fetched before the process start, and its API is
                    // checked only after start, so initialization has the chance to set it.
                    var simConnectionObject = Mechanical.Addin.GetSimulationConnectionObject(context, simConnectionDataObject);

                    //2. Start external process and initialize connection if necessary  
                    ExternalProcessHandlers.StartAndInitializeSimulationWithSettings(context, simulationModelContainer,
                        bIsBatchMode: true, bRequireLicense: true, updateOptions: UpdateOptions);

                    // Without an application API, none of the editor calls below can be made, so
                    // the command stops with a user error.
                    if (simConnectionObject.MechanicalApplicationApi == null)
                    {
                        throw new AddinUserException(Message.Format("No connection to Mechanical established!"));
                    }

                    //3. Get setup sources and and process them
                    SourceContainerDictionary sourceContainers = null;
                    // A null dictionary skips source processing; the setup update itself still
                    // goes ahead.
                    sourceContainers = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
                    if (sourceContainers != null)
                    {
                        BranchProcessor branchProcessor = new BranchProcessor(context);
                        branchProcessor.ProcessDataSources(Container, simConnectionObject, sourceContainers);
                    }

                    // The setup entity's type name is resolved per container; if no entity is
                    // found, the editor-side update is skipped, but transfer data is still
                    // generated.
                    DataReference simulationSetupDataObject = dataSourceHelper.GetEntity(Container, dataSourceHelper.GetSimulationSetupEntityType(Container));
                    if (simulationSetupDataObject != null)
                    {
                        // Get Mechanical environment where the execute update should occur.
                        var mechanicalEnvironmentId = DataModelHelper.GetProperty<int>(context,
                            simulationSetupDataObject, "EnvironmentId");
                        // An environment id of -1 means there is no editor environment to update,
                        // so the command returns early and skips transfer-data generation; it may
                        // still save and close the editor.
                        if (mechanicalEnvironmentId == -1)
                        {
                            if (Mechanical.Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingDownstreamContainers))
                            {
                                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, simulationModelContainer);
                            }
                            return;
                        }

                        //Tell Mechanical for UpdateSetup operation.
                        simConnectionObject.MechanicalApplicationApi.ClearProjectScratchDirectory(mechanicalEnvironmentId);

                        // Only for the base design point, verify that Mechanical is idle.
                        if (GetActiveDesignPointQuery.InvokeAndWait(context) == GetBaseDesignPointQuery.InvokeAndWait(context))
                        {
                            // The idle check runs only when the active design point is the base
                            // design point; other design points skip it.
                            simConnectionObject.MechanicalApplicationApi.ValidateMechanicalIsNotCurrentlySolvingAndDoesNotHavePendingResults(
                                mechanicalEnvironmentId, Message.Format("Unable to update setup."));
                        }

                        // Example: with UpdateOptions null, or with LicenseStatsId null, the
                        // editor receives an empty string rather than null.
                        string statsValue = (UpdateOptions != null && UpdateOptions.LicenseStatsId != null)
                            ? UpdateOptions.LicenseStatsId
                            : string.Empty;
                        string heldLicenseValue = (UpdateOptions != null && UpdateOptions.HeldLicenseId != null)
                            ? UpdateOptions.HeldLicenseId
                            : string.Empty;

                        //Reset Mechanical Exceptions:
                        Mechanical.Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
                        // The modified-input flag is cleared before the editor update, so a later
                        // change to that input can set it again.
                        DataModelHelper.SetProperty<bool>(context, simulationSetupDataObject,
                            "ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified", false);

                        // On an Error status, queued editor exceptions are published first, so
                        // they are reported alongside the formatted update error.
                        if (simConnectionObject.MechanicalApplicationApi.UpdateSetup(mechanicalEnvironmentId, statsValue, heldLicenseValue)
                            == CellUpdateStatus.Error)
                        {
                            Mechanical.Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                            throw new AddinUserException(Mechanical.Addin.FormatUpdateErrorMessage(context, Container,
                                simConnectionObject.IsRunningUI()));
                        }
                    }

                    // update and generate transfer data
                    try
                    {
                        //Reset Mechanical Exceptions:
                        Mechanical.Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
                        // Queued exceptions are cleared just before generation, so that only
                        // failures from this step get published by the catch below.
                        DataTransferHelper.GenerateTransferData(context, Container);
                    }
                    catch (Exception exception)
                    {
                        Mechanical.Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                        throw new AddinUserException(Mechanical.Addin.FormatUpdateErrorMessage(context, Container, simConnectionObject.IsRunningUI()), exception);
                    }
                    DataTransferHelper.FindSetupLevelDataObject(context, Container); // Some of the transfer objects only get created during the setup phase.
                                                                                     // Finding them here ensures that they are up t odate for DSPs and can be used
                                                                                     // as part of a shared topology etc.
                    if (StateHelper.ContainerHasTransferData(context, Container))
                    {
                        // When transfer data exists, outputs are marked generated as a
                        // data-transfer-only change; otherwise the state is touched only if it is
                        // not already UpToDate and the editor reports UpToDate.
                        StateHelper.SetCellOutputsGenerated(context, simulationSetupDataObject,
                            new CellStateChangeEventArgs { IsDataTransferOnlyChange = true });
                    }
                    else if (StateHelper.GetCellState(context, Container) != State.UpToDate)
                    {
                        // only set UpToDate again if Mechanical reports the cell as up to date.
                        if (StateHelper.GetCellStateFromMechanical(context, Container) == State.UpToDate)
                            StateHelper.SetCellOutputsGenerated(context, simulationSetupDataObject);
                    }

                    // On the success path, the same shutdown check used for the -1 environment
                    // case decides whether to save and close the editor.
                    if (Mechanical.Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingDownstreamContainers))
                    {
                        ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, simulationModelContainer);
                    }
                }
            }
            catch (Exception ex)
            {
                // check if license needed action exception was thrown, don't save model due to missing modifications
                if (ex.Message.Contains(Mechanical.Addin.GetDoesntHaveValidLicenseErrorMessageSimple()))
                {
                    // A license error closes the editor without saving and rethrows with `throw;`,
                    // which keeps the original stack trace.
                    CloseEditor(context);
                    throw;
                }

                // Any other failure saves and closes the editor only if it is in terminable batch
                // mode, then rethrows.
                SaveDSDBAndCloseEditorIfPossible(context);
                throw;
            }
        }

        /// <summary>
        /// Resolves the model container the same way ExecuteCommand does, then closes its editor
        /// without saving the database.
        /// </summary>
        private void CloseEditor(IFullContext context)
        {
            var dataSourceHelper = new DataSourceHelper(context);

            DataContainerReference simulationModelContainer = dataSourceHelper.GetSourceContainer(Container,
                 "Melmedex.Simulation.Core.Addin:SimulationModel", false);

            ExternalProcessHandlers.CloseSimulationEditor(context, simulationModelContainer);
        }

        private void SaveDSDBAndCloseEditorIfPossible(IFullContext context)
        {
            // Saving and closing happens only in terminable batch mode with default options;
            // otherwise the editor is left as it is.
            if (Mechanical.Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, MechanicalTerminableBatchModeOptions.Default))
            {
                var dataSourceHelper = new DataSourceHelper(context);

                DataContainerReference simulationModelContainer = dataSourceHelper.GetSourceContainer(Container,
                     "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, simulationModelContainer);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // The container type must match the setup type string exactly; `Equals` on the
            // returned type string is an ordinal, case-sensitive comparison.
            String Type = context.Project.GetContainerType(Container);
            if (!Type.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
    }
}
