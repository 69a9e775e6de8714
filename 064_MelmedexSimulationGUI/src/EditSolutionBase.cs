using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.View;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// Base class for user prompting to start the solution editor
    /// </summary>
    public abstract class EditSolutionBase : IGuiOperation, IGuiOperationContainer
    {
        protected abstract String GetStatusbarMessage();

        protected abstract void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference);

        /// <summary>
        /// Same flow as EditSetupBase.EditSetupOperation, but with one more refresh step: Setup is
        /// refreshed between Simulation and Solution.
        /// </summary>
        public void InvokeEditSolutionOperation(GuiOperationContext context, DataContainerReference solutionContainer, IGuiOperation guiOperation)
        {
            string statusbarMessage = GetStatusbarMessage();

            // Show the status bar message until the end of this function
            using (StatusBarMessageHelper statusBarHelper = new StatusBarMessageHelper(context, guiOperation, statusbarMessage))
            {
                DataReference systemContainer = ProjectHierarchyHelpers.GetSystemForContainer
                    (context.CommandContext, solutionContainer);

                // Check if upstream is ready for refresh
                List<DataContainerReference> allMechanicalContainers =
                    ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context.CommandContext, systemContainer);

                // Verify that upstream is fulfilled or that there's geometry attached somewhere upstream
                if (StateHelper.AreAllContainersUnfulfilled(context.CommandContext,
                    allMechanicalContainers) &&
                    !Melmedex.Simulation.Core.Addin.IsGeometryAttached(context.CommandContext, systemContainer))
                {
                    MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window,
                        Message.Format("Upstream data is required in order to perform this operation."), "MELMEDEX Workbench", MessageBoxType.Information);
                    return;
                }

                bool refreshContainers = false;

                if (StateHelper.IsAnyUpstreamContainerRefreshRequired(context.CommandContext,
                    allMechanicalContainers, solutionContainer))
                {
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

                // The lock covers the solution container for the whole refresh and the command.
                using (EditorLocker editorLocker = new EditorLocker(context.CommandContext, solutionContainer))
                {
                    if (refreshContainers)
                    {
                        // Refresh upstream data - except for the current container (which will be refreshed during EditSetup or EditSolution).
                        //  We do not want to refresh the entire system because doing so might refresh a layer of fluid flow container, which we
                        //  do not currently have working in Mechanical

                        DataSourceHelper dataSourceHelper = new DataSourceHelper(context.CommandContext);

                        // Find the parent "Simulation" container
                        DataContainerReference simulationContainer = dataSourceHelper.GetSourceContainer
                            (solutionContainer, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                        // Opening the editor is an UNDO barrier, so make sure the current containers do not have unsaved changes in
                        // other editors
                        Addin.VerifyUpstreamContainerStatesValidForRefreshForMultipleDownstreamContainers(context.CommandContext,
                            ListOperations.Create(simulationContainer));

                        using (context.CommandContext.DisableRecording())
                        {
                            // The editor is started on the solution container, with recording off,
                            // before any component refresh.
                            StartSimulationEditorInvoker.InvokeAndWait(context.CommandContext, solutionContainer, false, true, false);
                        }

                        try
                        {
                            // Refresh the Simulation cell
                            IReadOnlyList<DataReference> componentList = GetComponentsForContainerQuery.InvokeAndWait
                                (context.CommandContext, simulationContainer, false);
                            if (componentList.Count > 0)
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentList[0]);

                            // Refresh the Setup cell
                            DataContainerReference setupContainer = dataSourceHelper.GetSourceContainer
                                (solutionContainer, "Melmedex.Simulation.Core.Addin:SimulationSetup", false);

                            componentList = GetComponentsForContainerQuery.InvokeAndWait
                                (context.CommandContext, setupContainer, false);
                            if (componentList.Count > 0)
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentList[0]);

                            // Refresh the Solution cell
                            componentList = GetComponentsForContainerQuery.InvokeAndWait
                                (context.CommandContext, solutionContainer, false);
                            if (componentList.Count > 0)
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentList[0]);

                        }
                        catch (CommandFailedException cfe)
                        {
                            // If maxima reached, exit the direct editor before proceeding
                            foreach (Exception exception in cfe.InnerExceptions)
                            {
                                // Only a refresh failure closes the editor; the exception is
                                // always rethrown.
                                if (exception.InnerException is RefreshFailedException)
                                {
                                    using (context.CommandContext.DisableRecording())
                                    {
                                        ExitSimulationEditor.InvokeAndWait(context.CommandContext, solutionContainer, false);
                                        break;
                                    }
                                }
                            }
                            throw;
                        }
                    }

                    //execute the command
                    InvokeCommand(context, solutionContainer);
                }

                //we only have to show a filter dialog if the result is invalid
                FilterAnalysisEvent eventWatcher =
                    new FilterAnalysisEvent(context.CommandContext, systemContainer);
                // Runs after the editor lock is released, whether or not a refresh took place.
                eventWatcher.FilterAnalysis();

                // UpdateCellID for GUI, any cached values will be used, so nothing is refreshed unnecessarily
                Addin.UpdateCellIdProperties(context.CommandContext, context.View as ProjectSchematicView, solutionContainer);
            }
        }

        protected virtual DataContainerReference GetContainer(GuiOperationContext context)
        {
            return Addin.GetSolutionDataContainer(context.View, context.Project);
        }

        /// <summary>
        /// No solution container selected means nothing happens.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference containerReference = GetContainer(context);

            if (containerReference == null)
                return;

            InvokeEditSolutionOperation(context, containerReference, this);
        }

        protected abstract void UpdateGuiInformation(GuiInformationContext guiInformation);

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            UpdateGuiInformation(guiInformation);
        }

    }


}
