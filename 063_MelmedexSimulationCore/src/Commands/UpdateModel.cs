using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melviren.ModelConverter.RemoteLib.Exceptions;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Melmedex.Simulation.Core.Commands
{
  /// <summary>
  /// Command 'UpdateModel'.
  /// </summary>
  [Command(nameof(UpdateModel), Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
  public class UpdateModel : CommandHelper
  {
    [Parameter]
    public DataContainerReference Container;

    public Int64 Modified;

    [Parameter]
    public ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

    [Parameter(Default = null, IsOptional = true)]
    public UpdateOptions UpdateOptions;

    /// <summary>
    /// Executes the 'UpdateModel' command.
    /// </summary>
    public override void ExecuteCommand(IFullContext context)
    {
      try
      {
        using (var progress = new ProgressHelper(
          context.ProgressMonitor,
          true,
          Container,
          ProjectHierarchyHelpers.ContainerHasOneOrMoreCouplingClients(context, Container)))
        {
          // THROWS
          Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

          AddinTracing.WriteLineIf(
            AddinTracing.MessageTracing.Info,
            $"Updating model container {Container} in design point {Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context)}.");

          // Inside this scope, state events for the container are raised synchronously, so the
          // state read right after the refresh already reflects it.
          using (new StateHelper.SetEventSynchronousStateEventsHelper(Container))
          {
            RefreshModel.InvokeAndWait(context, Container, null, true, false, null, UpdateOptions);
          }

          // RefreshModel can leave the cell in Error. Stopping here avoids starting the solver
          // editor on a model that failed to refresh.
          var updateState = StateHelper.GetCellState(context, Container);
          if (updateState.Equals(State.Error))
          {
            return;
          }

          if (progress.CancelledOrInterrupted)
          {
            return;
          }

          DataSourceHelper helper = new DataSourceHelper(context);
          DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
          helper.GetEntity(Container, "Geometry");

          DataReference simulationConnectionRef =
            helper.GetEntity(modelRef.Container, "SimulationConnection");
          // Stop-button cancellation is hooked only when no coupling clients exist. With coupled
          // clients the editor is not torn down from this command on cancel.
          if (!ProjectHierarchyHelpers.ContainerHasOneOrMoreCouplingClients(context, Container))
          {
            context.CommandCancellationStatusChanged +=
              context_CommandCancellationStatusChanged;
          }

          SimulationConnection connectionObject =
            Addin.GetSimulationConnectionObject(context, simulationConnectionRef);

          // The Simulation Model Generated data objects must
          // exist before updating the model or they will not be
          // set the proper selection data granularity, etc.
          // As a result the cells which use this object can't
          // update data, since it never gets set after updating the model..
          if (connectionObject != null)
          {
            CreateModelContainer.CreateSimulationEngineeringData(context,
              Container);
            CreateModelContainer.CreateSimulationModelGeneratedMeshData(context,
              Container);
            var generatedPmdbData = ListOperations
              .TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context,
               modelRef.Container,
               "SimulationModelGeneratedPMDB"));
            if (generatedPmdbData == null)
            {
              CreateModelContainer.CreateSimulationModelGeneratedPMDBData(context,
                Container);
            }
          }

          // connectionObject may be null here. The null check above only guards creation of the
          // generated data, and the guard below reports a missing connection as a user error.
          progress.InitializeConnection(connectionObject);

          // THROWS
          // Mechanical will NOT exist at this point for a deweakened model.
          ExternalProcessHandlers.StartAndInitializeSimulationWithSettings(context, modelRef.Container,
               true, true, UpdateOptions);

          // This is a guard in case the editor failed to start, so callers get a user-facing error
          // instead of a null dereference in UpdateModel.
          if (connectionObject == null || connectionObject.MechanicalApplicationApi == null)
            throw new AddinUserException(Message.Format("No connection to Mechanical established!"));

          PreferenceHelper.UpdateGeometryImportPreferences(context,
            simulationConnectionRef);
          int modelId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");

          // Important step that must occur before CheckLinkAndGeneratedDataState
          DataReference clientData = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
          FilterAnalysisEvent filterEvent = new FilterAnalysisEvent(context, clientData);
          filterEvent.FilterAnalysis();
          if (progress.CancelledOrInterrupted)
          {
            return;
          }

          Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);

          // For Enhanced Layered Section, signify and ensure the correct update mode is set
          if (connectionObject.IsInDesignPointUpdate)
          {
            // SetDesignpointUpdate is called only when the connection is inside a design point
            // update, and always before UpdateModel runs.
            connectionObject.MechanicalApplicationApi.SetDesignpointUpdate(modelId, true);
          }

          // THROWS
          var updateModelResult = connectionObject.MechanicalApplicationApi.UpdateModel(modelId);
          // Only an Error result fails the command. Any other status continues on to data transfer
          // generation.
          if (updateModelResult == CellUpdateStatus.Error)
          {
            // Gets thrown through mechanical editor batch higher lever up the
            // call chain. Add the exceptions to a collection and then publish
            // them as user messages as done here.
            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);

            throw new AddinUserException(Addin.FormatUpdateErrorMessage(context, Container, connectionObject.IsRunningUI()));
          }

          UpdateImportedSolidLayeredSection(context, modelRef, connectionObject);

          // Ensure Data Transfer is generated
          // THROWS
          try
          {
            // The queue is cleared again so that any messages published on failure come only from
            // transfer data generation.
            Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);

            DataTransferHelper.GenerateTransferData(context, Container);
          }
          catch (Exception ex)
          {
            // Get the exceptions thrown from mechanical and publish them here for viewing
            // by the user, then throw the exception giving the user details.
            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);

            throw new AddinUserException(Addin.FormatUpdateErrorMessage(context, Container, connectionObject.IsRunningUI()), ex);
          }

          DataTransferHelper.FindGeneratedMeshDataObject(context, Container);

          // The checks below are tried in order. Transfer data wins first, then a Pending state
          // reported by Mechanical but not by the cell, then an assembled model. If none of them
          // applies, outputs are left unchanged.
          if (StateHelper.ContainerHasTransferData(context, Container))
          {
            StateHelper.SetCellOutputsGenerated(context,
              modelRef,
              new CellStateChangeEventArgs
              {
                IsDataTransferOnlyChange = true
              },
              false,
              null);
          }
          else if (StateHelper.GetCellState(context, Container) != State.Pending &&
              StateHelper.GetCellStateFromMechanical(context, Container) == State.Pending)
          {
            // This section needed in case the system is in external design point update
            // and it only has data transfer data, but, without this method it doesn't matter since the
            // Outputs.GeneratedMesh property is Pending which causes it to be updated anyway.
            StateHelper.SetCellOutputsGenerated(context, modelRef, null, false, null);
          }
          else if (Addin.IsAssembledModel(context, modelRef))
          {
            StateHelper.SetCellOutputsGenerated(context, modelRef, null, false, null);
          }

          if (ProjectHierarchyHelpers.ContainerHasOneOrMoreCouplingClients(context, Container))
          {
            // Process external layer section cell
            ProcessLayeredSectionClientForUpdate(context, modelRef, connectionObject);
          }

          // The editor is saved and closed only when no remaining downstream containers still need
          // it.
          if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingDownstreamContainers))
          {
            ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
          }

          progress.CloseSubProgress();
        }
      }
      catch (Exception ex)
      {
        // ModelTransferFailedException is matched by exact type, so subclasses of it still go
        // through the license and batch-mode shutdown handling below. Whatever branch runs, the
        // original exception is rethrown with its stack intact.
        if (ex.GetType() != typeof(ModelTransferFailedException))
        {
          // handles the special case of 'no license for FE Connect'. Lets us shut down
          // gracefully and not leave Mechanical running in an unusable state.
          // Otherwise, this error leave Mechanical in a state that's not acessible or
          // terminateable from Workbench. Requires shutting down the instance of Mechanical that
          // exists where the cell exists (which is not the one in edit mode)
          if (ex.Message.Contains(Addin.GetDoesntHaveValidLicenseErrorMessageSimple()))
          {
            ExternalProcessHandlers.CloseSimulationEditor(context, Container);
            throw;
          }
          else if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, MechanicalTerminableBatchModeOptions.Default))
          {
            ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
          }
        }
        throw;
      }
      finally
      {
        // The coupling check is repeated here to decide whether to unsubscribe. It only matches
        // the subscription made earlier if the container's coupling clients are unchanged during
        // the update. Removing a handler that was never added, for example after an early return
        // or throw, is harmless for a .NET event.
        if (!ProjectHierarchyHelpers.ContainerHasOneOrMoreCouplingClients(context, Container))
        {
          context.CommandCancellationStatusChanged -=
            context_CommandCancellationStatusChanged;
        }
      }
    }

    /// <summary>
    /// Validates the arguments provided for the 'UpdateModel' command.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when the arguments are found to be invalid for this command.</exception>
    public override void ValidateArguments(IFullContext context)
    {
      var containerType = context.Project.GetContainerType(Container);
      if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
      {
        throw new InvalidOperationException(Message.Format($"Invalid Parameter Argument: The container type does not match the expected type."));
      }
    }

    /// <summary>
    /// For pressing 'Stop' button in Workbench. Causes the generation
    /// to abort and Mechanical to be cancelled so it can't be left running
    /// in a state it can't be shut down via Workbench.
    /// </summary>
    private void context_CommandCancellationStatusChanged(object sender,
      CommandCancellationStatusChangedEventArgs e)
    {
      IFullContext context = e.Context;
      CommandCancellationStatus status = e.Status;

      if (status == CommandCancellationStatus.Cancelled)
      {
        StopProcessing.InvokeAndWait(context, Container);
      }
    }

    private bool IsCancelled(IProgressMonitor progress)
    {
      return progress.ProgressStatus == ProgressStatus.Cancelled;
    }

    /// <summary>
    ///  Update external enhanced model data sources which are still SolidSectionData
    /// </summary>
    private static void UpdateImportedSolidLayeredSection(IFullContext context, DataReference modelRef, SimulationConnection connectionObject)
    {
      List<string> targetDataTypes = new List<string>() { "SolidSectionData", "EnhancedModelData" };
      var referenceSources = ModelSourceHelper.GetCachedSources(context, modelRef, targetDataTypes);

      List<string> externalSolidElementFiles = new List<string>();
      foreach (var byProviderType in referenceSources.Values)
      {
        foreach (var byContainer in byProviderType)
        {
          var container = byContainer.Key;
          var dataRefs = byContainer.Value;

          if (dataRefs != null)
          {
            foreach (var dataRef in dataRefs)
            {
              // References that are null or no longer alive are skipped, so a deleted upstream
              // source does not stop the update.
              if (dataRef != null && dataRef.IsAlive)
              {
                // Each entry pairs the providing container's name with the data's Location, for
                // example "SYS-1::C:\\dir\\section.dat".
                externalSolidElementFiles.Add(container.Name + "::"
                  + DataModelHelper.GetProperty<string>(context, dataRef, "Location"));
              }
            }
          }
        }
      }

      // Mechanical is only called when at least one live cached source produced an entry. An empty
      // list skips the call entirely.
      if (externalSolidElementFiles.Count != 0)
      {
        connectionObject.MechanicalApplicationApi.UpdateExternalEnhancedModel(
          2, externalSolidElementFiles, new List<string>(), null);
      }
    }

    /// <summary>
    /// Ensure path to file (or files for multi-file cache layered section plug-in)
    /// is loaded reflecting the latest data.
    /// </summary>
    private void ProcessLayeredSectionClientForUpdate(IFullContext context,
                                                      DataReference modelReference,
                                                      SimulationConnection connection)
    {
      try
      {
        // The inner catch turns failures into messages, and the outer finally always resets the
        // coupled-update flag.
        try
        {
          // Don't Refresh upstream model as it interferes with client-induced model refresh.
          DataModelHelper.SetProperty(context, modelReference, "IsProcessingEnhancedModelCoupledUpdate", true);

          var clientContainer = ListOperations.TryFirst(GetCoupledClientContainersQuery.InvokeAndWait(context, Container));

          // TryFirst returns the default reference when there are no coupled clients, and then
          // nothing is refreshed. Only the first coupled client is processed.
          if (clientContainer != default(DataContainerReference))
          {
            context.InvokeMethodAndWait(clientContainer, "Refresh",
              new ArgumentDictionary
              {
                { "Container", clientContainer }
              });

            // If the client is left in Error after its refresh, the user is told to supply input
            // instead of the command generating data from it.
            var clientState = StateHelper.GetCellState(context, clientContainer);
            if (clientState == State.Error)
            {
              DataModelHelper.SetProperty(context, modelReference, "IsProcessingEnhancedModelCoupledUpdate", false);
              ErrorHelper.PublishInfoMessage(
                Message.Format("The {0} requires input before the {1} update can complete.",
                  FormatUtilities.FormatComponentDisplayName(clientContainer),
                  FormatUtilities.FormatComponentDisplayName(Container)));
              return;
            }

            var outputFile = new Output<DataReference>();
            context.InvokeMethodAndWait(clientContainer, "GenerateData",
              new ArgumentDictionary
              {
                { "Container", clientContainer },
                { "OutputFile", outputFile },
              });

            DataReference materialEditorFile = null;
            outputFile.TryGet(ref materialEditorFile);

            if (materialEditorFile == null)
            {
              ErrorHelper.PublishErrorMessage(
                Message.Format("The {0} did not provide a layered section file.",
                  FormatUtilities.FormatComponentDisplayName(clientContainer)));
              return;
            }

            // path to file (or files for multi-file cache)
            string externalSolidElementFile = DataModelHelper.GetProperty<string>(context,
              materialEditorFile, "Location");

            if (string.IsNullOrEmpty(externalSolidElementFile))
            {
              ErrorHelper.PublishErrorMessage(
                Message.Format("The {0} did not provide a layered section file path.",
                  FormatUtilities.FormatComponentDisplayName(clientContainer)));
              return;
            }

            if (!File.Exists(externalSolidElementFile))
            {
              ErrorHelper.PublishErrorMessage(
                Message.Format("The {0} provided a layered section file path which does not exist: {1}.",
                  FormatUtilities.FormatComponentDisplayName(clientContainer),
                  externalSolidElementFile));
              return;
            }

            // mechanical does the refresh.
            try
            {
              // Mechanical receives entries in the form "containerName::path", the same format
              // built in UpdateImportedSolidLayeredSection.
              externalSolidElementFile = clientContainer.Name + "::" + externalSolidElementFile;
              connection.MechanicalApplicationApi.UpdateExternalEnhancedModel(
                0,
                new List<string>() { externalSolidElementFile },
                new List<string>(), null);
            }
            catch (Exception)
            {
              // Failures from the enhanced-model update are reported but not rethrown, so the
              // model update still completes.
              ErrorHelper.PublishErrorMessage("UpdateExternalEnhancedModel failed, eating the exception for now...");
            }
          }
        }
        catch (Exception)
        {
          ErrorHelper.PublishErrorMessage(
            Message.Format("Processing the external layered section providers failed"));
        }
      }
      finally
      {
        // The flag is cleared again here even though the error path already cleared it, so any
        // return or swallowed exception still leaves the upstream model able to refresh normally.
        DataModelHelper.SetProperty(context, modelReference, "IsProcessingEnhancedModelCoupledUpdate", false);
      }
    }
  }
}
