/*
 * Runs the shared edit flow for result containers. Invoke gets the result container from
 * GetContainer and passes it to EditResultOperation. That method checks that upstream data exists,
 * decides whether to refresh, and finds the solution container upstream of the result. Under an
 * editor lock on the result container, it optionally refreshes the model, setup, solution and
 * result components in that order before calling the subclass InvokeCommand. Afterwards it raises
 * a filter-analysis event for the result's system and updates cell id properties.
 */
using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.Core.Preference.Queries; using Melmedex.Core.Preference;

namespace Melmedex.Simulation.GUI
{
    public abstract class EditResultBase : IGuiOperation, IGuiOperationContainer
    {
        protected abstract string GetStatusbarMessage();

        protected abstract void InvokeCommand(GuiOperationContext context, DataContainerReference resultDataContainer);

        /// <summary>
        /// The operation argument is used only for the status-bar message; the container is passed
        /// in explicitly.
        /// </summary>
        public void EditResultOperation(GuiOperationContext context, DataContainerReference resultDataContainer, IGuiOperation operation)
        {
            var statusbarMessage = GetStatusbarMessage();
            using (StatusBarMessageHelper statusBarHelper = new StatusBarMessageHelper(context, operation, statusbarMessage))
            {
                // Get the System.
                var system = ProjectHierarchyHelpers.GetSystemForContainer(context.CommandContext, resultDataContainer);

                var allContainersInSystem = ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context.CommandContext, system);
                // The edit is refused only when every container in the system is unfulfilled and
                // no geometry is attached.
                if (StateHelper.AreAllContainersUnfulfilled(context.CommandContext, allContainersInSystem) && (!Melmedex.Simulation.Core.Addin.IsGeometryAttached(context.CommandContext, system)))
                {
                    string message = Message.Format("Upstream data is required in order to perform this operation.");
                    MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window, message, "MELMEDEX Workbench", MessageBoxType.Info, MessageBoxButtons.OK);
                    return;
                }

                // refreshRequired stays true unless the user is prompted and declines, in which
                // case the edit continues without a refresh.
                bool refreshRequired = false;
                if (StateHelper.IsAnyUpstreamContainerRefreshRequired(context.CommandContext, allContainersInSystem, resultDataContainer))
                {
                    refreshRequired = true;
                    if (UIHelpers.ShouldPromptUserToRefreshContainers(context, new ParameterValueRefreshPendingCallback(Addin.ParameterValueRefreshPending), allContainersInSystem))
                    {
                        if (!UIHelpers.PromptToRefreshUpstreamData())
                        {
                            refreshRequired = false;
                        }
                    }
                }

                var dataSourceHelper = new Melmedex.Simulation.Core.Commands.DataSourceHelper(context.CommandContext);
                // Looks up the solution container the result draws from. When none is found the
                // method returns with no edit and no filter event, even if a refresh was wanted.
                var mechanicalDataContainer = dataSourceHelper.GetSourceContainer(resultDataContainer, "Melmedex.Simulation.Core.Addin:SimulationSolution", false);

                // No Mechanical data container was found.
                if (mechanicalDataContainer == null)
                {
                    // Stop Execute.
                    return;
                }

                // We can only have one editor instance per process and since this plugin always creates clones it is sufficient to just check the clone.
                using (var editorLock = new EditorLocker(context.CommandContext, resultDataContainer))
                {
                    if (refreshRequired)
                    {
                        // Looked up only on the refresh path; this model container is the one
                        // whose upstream states are verified and whose editor is exited on
                        // failure.
                        var mechanicalModelDataContainer = dataSourceHelper.GetSourceContainer(resultDataContainer, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                        // Verify that the upstream containers are valid before refreshing.  If not, throw and prompt the user with an error dialog.
                        Addin.VerifyUpstreamContainerStatesValidForRefreshForMultipleDownstreamContainers(context.CommandContext, ListOperations.Create<DataContainerReference>(mechanicalModelDataContainer));

                        // We don't want Start Editor to be recorded because otherwise it will replay the recording including all solves! See Defect 287587.
                        using (context.CommandContext.DisableRecording())
                        {
                            // there was an issue when data was cleared - starting and editing would populate the required minimum without
                            // the geometry bodies being available without showing a refresh failed exception
                            StartSimulationEditorInvoker.InvokeAndWait(context.CommandContext, resultDataContainer, false, true, false);
                        }

                        // Each stage refreshes only the first component of its container and is
                        // skipped when the container has none. The order model, setup, solution,
                        // result follows the upstream chain.
                        try
                        {
                            var components = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, mechanicalModelDataContainer, false);
                            if (components.Count > 0)
                            {
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, components[0]);
                            }

                            var setupDataContainer = dataSourceHelper.GetSourceContainer(resultDataContainer, "Melmedex.Simulation.Core.Addin:SimulationSetup", false);
                            components = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, setupDataContainer, false);
                            if (components.Count > 0)
                            {
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, components[0]);
                            }

                            components = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, mechanicalDataContainer, false);
                            if (components.Count > 0)
                            {
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, components[0]);
                            }

                            components = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, resultDataContainer, false);
                            if (components.Count > 0)
                            {
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, components[0]);
                            }
                        }
                        catch (CommandFailedException ex)
                        {
                            // The editor is exited at the first inner exception that wraps a
                            // RefreshFailedException, and the loop then stops. Every failure is
                            // rethrown afterwards, so InvokeCommand never runs after a failed
                            // refresh.
                            foreach (Exception innerException in ex.InnerExceptions)
                            {
                                if (innerException.InnerException is RefreshFailedException)
                                {
                                    using (context.CommandContext.DisableRecording())
                                    {
                                        ExitSimulationEditor.InvokeAndWait(context.CommandContext, mechanicalModelDataContainer, false); // Exit Mechanical.

                                        // Here, we aren't checking for a UserReadableFaliureException because we just want to exit the editor.
                                        break;
                                    }
                                }
                            }

                            throw;
                        }
                    }

                    // Reached only when no refresh was needed or every refresh succeeded.
                    InvokeCommand(context, resultDataContainer);
                }

                // We must pass the system containing the current command operation.
                FilterAnalysisEvent filterAnalysisEvent = new FilterAnalysisEvent(context.CommandContext, system);
                // Unlike the model flow, the system here comes straight from the result container,
                // not from the selection.
                filterAnalysisEvent.FilterAnalysis();

                Addin.UpdateCellIdProperties(context.CommandContext, context.View as ProjectSchematicView, resultDataContainer);
            }
        }

        /// <summary>
        /// Virtual so a subclass can choose another container; null makes Invoke return without
        /// editing.
        /// </summary>
        protected virtual DataContainerReference GetContainer(GuiOperationContext context)
        {
            return Addin.GetResultDataContainer(context.View, context.Project);
        }

        public void Invoke(GuiOperationContext context)
        {
            // Get the result file data container.
            DataContainerReference resultDataContainer = GetContainer(context);

            // No  result container was found.
            if (resultDataContainer == null)
            {
                // Stop Execute.
                return;
            }

            EditResultOperation(context, resultDataContainer, this);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // All visibility and enabled logic lives in the subclass's UpdateGuiInformation.
            UpdateGuiInformation(guiInformation);
        }

        protected abstract void UpdateGuiInformation(GuiInformationContext guiInformation);
    }
}
