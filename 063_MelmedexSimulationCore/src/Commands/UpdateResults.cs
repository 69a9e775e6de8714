/*
 * Updates a project results cell by refreshing it, then starting the external simulation editor
 * and having it update results for the cell's environment. After that it generates transfer data
 * and external model output and signals that outputs were generated. ExecuteCommand runs these
 * steps in a fixed order, and every member reads the shared Container field. ValidateArguments
 * rejects containers of any other type, and FilesThatAreGoingToBeModified lists files the update
 * may write. On any exception the editor is closed, without saving when the message names a
 * missing license, and the exception is rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
[Command("UpdateResults", Namespace = "Mechanical", Exposure = ExposureLevel.Hidden)]
public class UpdateResults : CommandHelper
	{
	[Parameter]
	public DataContainerReference Container;

	[Parameter]
	public ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

	[Parameter(Default = null, IsOptional = true)]
	public UpdateOptions UpdateOptions;

	public UpdateResults()
		{
		}

	public override void ExecuteCommand(IFullContext context)
		{
		try
			{
			using (new DisableProgressMonitorHelper(false, false, context))
				{
				// Checked before any work, so a busy editor stops the command with nothing
				// changed.
				Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

				// On a Unix platform the update is refused when any downstream container of the
				// geometry type exists; the check runs before the refresh, so the cell is left
				// untouched.
				if ((Environment.OSVersion.Platform.ToString() == "Unix") && ProjectHierarchyHelpers.GetDownstreamContainerOfType(context, Container, "Melmedex.DesignModeler.Core.Addin:Geometry").Any())
					{
					throw new UserReadableUpdateFailureException("The update of a Results cell to a Geometry cell is not supported on Linux.");
					}

				AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, string.Format("Updating results container {0} in design point {1}.", Container, GetActiveDesignPointQuery.InvokeAndWait(context)));

				DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
				// The simulation model container is used for the synchronous state block below and
				// again when the editor is closed.
				var simulation = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

				// While the refresh runs, this container's state events are set to be raised
				// synchronously; the cell state is read only after the block ends.
				using (new StateHelper.SetEventSynchronousStateEventsHelper(simulation))
					{
					RefreshResultsInvoker.InvokeAndWait(context, Container, true, null);
					}

				State containerState = StateHelper.GetCellState(context, Container);
				// A results cell that the refresh left up to date ends the command quietly: the
				// editor is not started and no outputs are signalled.
				if (containerState.Equals(State.UpToDate))
					return;

				// Grab references to the Simulation Connection
				var mechanicalModelContainer = dataSourceHelper.GetEntity(Container, "MechanicalModel");
				var simulationConnectionContainer = dataSourceHelper.GetEntity(mechanicalModelContainer.Container, "SimulationConnection");
				// The connection object is fetched before the editor starts, and its API is
				// checked only after the start call.
				SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, simulationConnectionContainer);

				ExternalProcessHandlers.StartAndInitializeSimulationWithSettings(context, mechanicalModelContainer.Container, true, true, UpdateOptions);
				if (simulationConnection.MechanicalApplicationApi == null)
					{
					throw new AddinUserException(Melmedex.Core.Locale.Message.Format("No connection to Mechanical established!"));
					}
				// The setup entity type is resolved per container, and EnvironmentId is read from
				// that entity.
				var simulationSetupDataContainer = dataSourceHelper.GetEntity(Container, dataSourceHelper.GetSimulationSetupEntityType(Container));
				int environmentId = DataModelHelper.GetProperty<int>(context, simulationSetupDataContainer, "EnvironmentId");
				// An EnvironmentId of -1 means there is no environment to update, so the command
				// returns before any outputs are written or signalled, closing the editor it started
				// as a finished update does.
				if (environmentId == -1)
					{
					if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingDownstreamContainers))
						{
						ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, simulation);
						}
					return;
					}

				// Queued batch-mode exceptions are cleared first so that those published on
				// failure belong to this update only.
				Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);

				CellUpdateStatus updateStatus = simulationConnection.MechanicalApplicationApi.UpdateResults(environmentId);

				// Only Failure aborts; any other status goes on to output generation.
				if (updateStatus == CellUpdateStatus.Failure)
					{
					Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
					throw new AddinUserException(Addin.FormatUpdateErrorMessage(context, Container, simulationConnection.IsRunningUI()));
					}

				// Transfer data and external output are produced before outputs are signalled, and
				// the signal is sent under a write lock on the container.
				DataTransferHelper.GenerateTransferData(context, Container);

				ExternalModelOutputProviderHelper.WriteExternalModelOutput(context, simulationConnection, environmentId, Container);

				using (context.ContainerWriteLock(Container))
					{
					context.Project.SignalOutputsGenerated(Container);
					}

				// The editor is saved and closed only when the shutdown check allows it for the
				// remaining downstream containers; otherwise it stays running.
				if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingDownstreamContainers))
					{
					ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, simulation);
					}
				}
			}
		catch (Exception e)
			{
			// A license failure closes the editor without saving the database; the bare throw
			// keeps the original stack trace.
			if (e.Message.Contains(Addin.GetDoesntHaveValidLicenseErrorMessageSimple()))
				{
				CloseEditor(context);
				throw;
				}

			// Any other failure saves and closes only when the editor is in terminable batch mode.
			SaveDSDBAndCloseEditorIfPossible(context);
			throw;
			}
		}

	public override void ValidateArguments(IFullContext context)
		{
		string containerType = context.Project.GetContainerType(Container);
		
		// The comparison is ordinal, so the type string must match exactly, including case.
		if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults", StringComparison.Ordinal))
			{
			throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}			
		}

    public override System.Collections.Generic.IEnumerable<string> FilesThatAreGoingToBeModified { get { return GetFilesForResultsBackup(); } }

    private System.Collections.Generic.IEnumerable<string> GetFilesForResultsBackup()
		{
        System.Collections.Generic.List<string> filesToBackup = new System.Collections.Generic.List<string>();

        filesToBackup.AddRange(ExternalModelOutputProviderHelper.ReturnFilesThatAreGoingToBeModified(CurrentContext.AsCommandContext, Container));

        SimulationResultsStlZip simulationResultsStlZipDataObject = DataTransferHelper.FindSimulationResultsStlZipDataObject(CurrentContext.AsQueryContext, Container);
        // The transfer file is listed only when the data object, its TransferFile and a non-empty
        // Location all exist.
        if (simulationResultsStlZipDataObject != null && simulationResultsStlZipDataObject.TransferFile != null)
			{
            string transferFileLocation = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, simulationResultsStlZipDataObject.TransferFile, "Location");
            if (!string.IsNullOrEmpty(transferFileLocation))
				{
                filesToBackup.Add(transferFileLocation);
                }
			}
        
        return filesToBackup;
		}

    private void SaveDSDBAndCloseEditorIfPossible(IFullContext context)
		{
		// Default options are used for the batch-mode check; outside that mode the editor is left
		// open.
		if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, MechanicalTerminableBatchModeOptions.Default))
			{
			DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
			var simulation = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
			ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, simulation);
			}
		}

	private void CloseEditor(IFullContext context)
		{
		DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
		var simulation = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
		// Unlike the method above, this closes the editor without saving and without a batch-mode
		// check.
		ExternalProcessHandlers.CloseSimulationEditor(context, simulation);
		}
	}
}
