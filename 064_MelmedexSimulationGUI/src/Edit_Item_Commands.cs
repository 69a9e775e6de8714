using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.View;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI;
using Melmedex.Utilities;
using System.Collections.Generic;
using System;
using System.IO;
using Melmedex.Core.FileManagement;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// Base class for the EditSetup and EditSolution commands.  Performs the
    /// common operations needed for both of these.
    /// </summary>
    public abstract class EditSetupBase : IGuiOperation, IGuiOperationContainer
    {
        protected abstract String GetStatusbarMessage();

        protected abstract void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference);

        /// <summary>
        /// Order matters: check upstream, decide on refresh, lock the editor, refresh Simulation
        /// and then Setup, run the command, filter, and update cell ids. All of this runs while the
        /// status bar message is shown.
        /// </summary>
        protected virtual void EditSetupOperation(GuiOperationContext context, DataContainerReference setupContainer, IGuiOperation operation)
        {
            string statusbarMessage = GetStatusbarMessage();

            // Show the status bar message until the end of this function
            using (StatusBarMessageHelper statusBarHelper = new StatusBarMessageHelper(context, operation, statusbarMessage))
            {
                DataReference systemContainer = ProjectHierarchyHelpers.GetSystemForContainer
                    (context.CommandContext, setupContainer);

                // Check if upstream is ready for refresh
                List<DataContainerReference> allMechanicalContainers =
                    ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context.CommandContext, systemContainer);

                // Verify that upstream is fulfilled or that there's geometry attached somewhere upstream
                if (StateHelper.AreAllContainersUnfulfilled(context.CommandContext,
                    allMechanicalContainers) &&
                    !Melmedex.Simulation.Core.Addin.IsGeometryAttached(context.CommandContext, systemContainer))
                {
                    // Stops when no mechanical container in the system is fulfilled and there is
                    // no geometry; nothing has been locked or changed at this point.
                    MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window,
                        Message.Format("Upstream data is required in order to perform this operation."), "MELMEDEX Workbench", MessageBoxType.Information);
                    return;
                }

                bool refreshContainers = false;

                if (StateHelper.IsAnyUpstreamContainerRefreshRequired(context.CommandContext,
                    allMechanicalContainers, setupContainer))
                {
                    // A refresh is done when upstream needs one, unless the user is prompted and
                    // declines.
                    refreshContainers = true;

                    // Add a callback so we can call IsParameterValueRefreshPending without referencing
                    // the Addin class
                    if (UIHelpers.ShouldPromptUserToRefreshContainers(context, Addin.ParameterValueRefreshPending, allMechanicalContainers))
                    {
                        // Prompt the user to refresh
                        if (!UIHelpers.PromptToRefreshUpstreamData())
                            refreshContainers = false;
                    }
                }

                // The editor stays locked from the refresh through InvokeCommand, so nothing else
                // opens the setup in between.
                using (EditorLocker editorLocker = new EditorLocker(context.CommandContext, setupContainer))
                {
                    if (refreshContainers)
                    {
                        // Refresh upstream data - except for the current container (which will be refreshed during EditSetup or EditSolution).
                        //  We do not want to refresh the entire system because doing so might refresh a layer of fluid flow container, which we
                        //  do not currently have working in Mechanical

                        DataSourceHelper dataSourceHelper = new DataSourceHelper(context.CommandContext);

                        // Find the parent "Simulation" container
                        DataContainerReference simulationContainer = dataSourceHelper.GetSourceContainer
                            (setupContainer, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                        // Opening the editor is an UNDO barrier, so make sure the current containers do not have unsaved changes in
                        // other editors
                        Addin.VerifyUpstreamContainerStatesValidForRefreshForMultipleDownstreamContainers(context.CommandContext,
                            ListOperations.Create(simulationContainer));

                        using (context.CommandContext.DisableRecording())
                        {
                            // The editor is started before the refresh, with recording off, so
                            // this step stays out of the recorded command history.
                            StartSimulationEditorInvoker.InvokeAndWait(context.CommandContext, setupContainer, false, true, false);
                        }

                        try
                        {
                            // Refresh the Simulation cell
                            IReadOnlyList<DataReference> componentList = GetComponentsForContainerQuery.InvokeAndWait
                                (context.CommandContext, simulationContainer, false);
                            // Only the first component of each container is refreshed; containers
                            // without components are skipped.
                            if (componentList.Count > 0)
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentList[0]);

                            // Refresh the Setup cell
                            componentList = GetComponentsForContainerQuery.InvokeAndWait
                                (context.CommandContext, setupContainer, false);
                            if (componentList.Count > 0)
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentList[0]);

                        }
                        catch (CommandFailedException cfe)
                        {
                            // If maxima reached, exit the direct editor before proceeding
                            foreach (Exception exception in cfe.InnerExceptions)
                            {
                                // When a refresh fails, the editor started above is closed before
                                // the exception is rethrown. Other failures rethrow with the
                                // editor still open.
                                if (exception.InnerException is RefreshFailedException)
                                {
                                    using (context.CommandContext.DisableRecording())
                                    {
                                        ExitSimulationEditor.InvokeAndWait(context.CommandContext, simulationContainer, false);
                                        break;
                                    }
                                }
                            }
                            throw;
                        }
                    }

                    //execute the command
                    InvokeCommand(context, setupContainer);
                }

                //we only have to show a filter dialog if the result is invalid
                FilterAnalysisEvent eventWatcher =
                    new FilterAnalysisEvent(context.CommandContext, systemContainer);
                // Runs even when no refresh took place.
                eventWatcher.FilterAnalysis();

                // UpdateCellID for GUI, any cached values will be used, so nothing is refreshed unnecessarily
                Addin.UpdateCellIdProperties(context.CommandContext, context.View as ProjectSchematicView, setupContainer);
            }
        }

        protected virtual DataContainerReference GetContainer(GuiOperationContext context)
        {
            return Addin.GetSetupDataContainer(context.View, context.Project);
        }

        /// <summary>
        /// No setup container selected means nothing happens.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference setupContainer = GetContainer(context);

            if (setupContainer == null)
                return;

            EditSetupOperation(context, setupContainer, this);
        }

        protected abstract void UpdateGuiInformation(GuiInformationContext guiInformation);

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            UpdateGuiInformation(guiInformation);
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////


    /// <summary>
    /// Opens the setup container in a new instance of Mechanical for editing
    /// </summary>
    [GuiOperation("Edit...", ImageName = "mechanical", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.ProjectSchematic | AttributeOptions.Internal | AttributeOptions.DataSourceContainer)]
    [ContextMenuEntry(IsDefault = true, Priority = 4.6f)]
    public class EditSetup : EditSetupBase
    {
        protected override String GetStatusbarMessage()
        {
            return Message.Format("Starting Mechanical...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference)
        {
            //We have responsibility for opening and closing the editor since we invoked the upstream refreshes.
            Melmedex.Simulation.Core.Commands.EditSetupInvoker.InvokeAndWait(context.CommandContext, containerReference, true, false, false);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // Hidden when a setup cell is not selected; disabled when editing is not allowed or
            // normal-mode editing is blocked.
            if (!ReadOnlyModeHelpers.IsSetupContainerSelected(guiInformation))
                guiInformation.Visible = false;
            else if (!ReadOnlyModeHelpers.IsEditingAllowedForSetup(guiInformation))
                guiInformation.Enabled = false;
            else if (!ReadOnlyModeHelpers.AllowEditInNormalModeForSetup(guiInformation))
                guiInformation.Enabled = false;
        }
    }
    /// <summary>
    /// Opens the solution container in a new instance of Mechanical for editing
    /// </summary>
    [GuiOperation("Edit...", ImageName = "mechanical", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.ProjectSchematic | AttributeOptions.Internal | AttributeOptions.DataSourceContainer)]
    [ContextMenuEntry(IsDefault = true, Priority = 4.7f)]
    public class EditSolution : EditSolutionBase
    {
        protected override string GetStatusbarMessage()
        {
            return Message.Format("Starting Mechanical...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference)
        {
            Melmedex.Simulation.Core.Commands.EditSolutionInvoker.InvokeAndWait(context.CommandContext, containerReference, true, false, false);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // Same visibility and enable rules as EditSetup, applied to solution containers.
            if (!ReadOnlyModeHelpers.IsSolutionContainerSelected(guiInformation))
                guiInformation.Visible = false;
            else if (!ReadOnlyModeHelpers.IsEditingAllowedForSolution(guiInformation))
                guiInformation.Enabled = false;
            else if (!ReadOnlyModeHelpers.AllowEditInNormalModeForSoluttion(guiInformation))
                guiInformation.Enabled = false;
        }
    }


}
