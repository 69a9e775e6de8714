/*
 * Runs the shared edit flow for model-type containers. Invoke asks the subclass for a container,
 * and if one exists InvokeEditModelOperation first finds the matching selected component. It then
 * checks that upstream data exists, optionally refreshes upstream containers, and calls the
 * subclass InvokeCommand under an editor lock. Afterwards it locates the system that owns the
 * selected component, raises a filter-analysis event for it and updates cell id properties.
 * Subclasses supply the container, status text, edit command and menu-state logic; GuiItemCallBack
 * only forwards to UpdateGuiInformation.
 */
using System;
using System.Collections.Generic;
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
    public abstract class EditModelBase : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Returns the container to edit, or null when none applies, in which case Invoke stops.
        /// </summary>
        protected abstract DataContainerReference GetContainer(GuiOperationContext context);

        protected abstract string GetStatusMessage();

        /// <summary>
        /// Called last, while the editor lock is held and after any refresh has completed or been
        /// skipped.
        /// </summary>
        protected abstract void InvokeCommand(GuiOperationContext context, DataContainerReference dcr);

        protected virtual void InvokeEditModelOperation(GuiOperationContext context, IGuiOperation guiOperation, DataContainerReference dcr)
        {
            // Takes the first selected Component whose data container has the same type as dcr.
            // For example, with a geometry component and a model component selected and a model
            // dcr, only the model component matches. The match is used only at the end, to pick
            // the system for the filter event.
            UISelection<DataReference> selected = context.View.GetSelection<DataReference>();
            DataReference componentSelected = null;
            foreach (DataReference dataReference in selected)
            {
                if (dataReference.Type == "Component")
                {
                    var dcrContainer = DataModelHelper.GetProperty<DataContainerReference>(context.CommandContext, dataReference, "DataContainer");
                    if (context.Project.GetContainerType(dcrContainer) == dcr.Type)
                    {
                        componentSelected = dataReference;
                        break;
                    }
                }
            }

            // The status-bar message stays up for the whole using block, including the refresh and
            // the edit.
            var statusMessage = GetStatusMessage();
            using (StatusBarMessageHelper statusBarHelper = new StatusBarMessageHelper(context, guiOperation, statusMessage))
            {
                var system = ProjectHierarchyHelpers.GetSystemForContainer(context.CommandContext, dcr);
                var allContainersInSystem = ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context.CommandContext, system);

                // For an enhanced model the container list is rebuilt by the second helper, which
                // also takes dcr, so the state checks below work on that list instead.
                if (dcr.Type == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel")
                {
                    allContainersInSystem = ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem2(context.CommandContext, system, dcr);
                }

                // The edit is refused only when every container in the system is unfulfilled and
                // no geometry is attached; either condition alone is enough to continue.
                if (StateHelper.AreAllContainersUnfulfilled(context.CommandContext, allContainersInSystem) && (!Melmedex.Simulation.Core.Addin.IsGeometryAttached(context.CommandContext, system)))
                {
                    string message = Message.Format("Upstream data is required in order to perform this operation.");
                    MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window, message, "MELMEDEX Workbench", MessageBoxType.Info, MessageBoxButtons.OK);
                    return;
                }

                // refreshRequired ends true only when some upstream container needs a refresh and
                // the user is either not prompted or accepts the prompt. Declining clears it, and
                // the edit then goes ahead without a refresh.
                bool refreshRequired = false;
                if (StateHelper.IsAnyUpstreamContainerRefreshRequired(context.CommandContext, allContainersInSystem, dcr))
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

                // rootContainer is what the editor lock holds and what is refreshed first. It
                // equals dcr except for an enhanced model, where it becomes the system's model
                // container.
                DataContainerReference rootContainer = dcr;

                if (dcr.Type == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel")
                {
                    // for refreshing from an Enhanced Model dcr, find the Model dcr for refreshing instead
                    // we will refresh Geometry and Model only, because Setup is the only container that has an upstream dependency on the Model container that can be modified using Enhanced Model
                    rootContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context.CommandContext, system);
                }

                // if rootContainer is different from dcr, make sure to refer to both dcr and rootContainer until the function returns
                using (var editorLocker = new EditorLocker(context.CommandContext, rootContainer))
                {
                    // Refresh order: verify the upstream states, start the editor with recording
                    // off, refresh rootContainer's first component when it differs from dcr, then
                    // refresh dcr's first component.
                    if (refreshRequired)
                    {
                        // Verify that the upstream containers are valid before refreshing.  If not, throw and prompt the user with an error dialog.
                        Addin.VerifyUpstreamContainerStatesValidForRefreshForMultipleDownstreamContainers(context.CommandContext, ListOperations.Create<DataContainerReference>(dcr));

                        // We don't want Start Editor to be recorded because otherwise it will replay the recording including all solves! See Defect 287587.
                        using (context.CommandContext.DisableRecording())
                        {
                            // there was an issue when data was cleared - starting and editing would populate the required minimum without
                            // the geometry bodies being available without showing a refresh failed exception
                            StartSimulationEditorInvoker.InvokeAndWait(context.CommandContext, dcr, false, true, false);
                        }

                        // True only for an enhanced model, so the model container is refreshed
                        // before the enhanced model itself.
                        if (rootContainer != dcr)
                        {
                            var components = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, rootContainer, false);
                            if (components.Count > 0)
                            {
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, components[0]);
                            }
                        }

                        // Only the first component of dcr is refreshed, and the step is skipped
                        // when there is none.
                        var componentsDcr = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, dcr, false);
                        if (componentsDcr.Count > 0)
                        {
                            try
                            {
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsDcr[0]);
                            }
                            catch (CommandFailedException ex)
                            {
                                // When an inner exception wraps a RefreshFailedException, the
                                // editor is exited with recording off. The message is published
                                // when the next level down is a UserReadableFailureException, and
                                // the exception is rethrown. Any other failure is rethrown
                                // unchanged, so InvokeCommand is skipped in both cases.
                                foreach (Exception innerException in ex.InnerExceptions)
                                {
                                    if (innerException.InnerException is RefreshFailedException)
                                    {
                                        using (context.CommandContext.DisableRecording())
                                        {
                                            ExitSimulationEditor.InvokeAndWait(context.CommandContext, dcr, false); // Exit Mechanical.
                                            if (innerException.InnerException.InnerException is UserReadableFailureException)
                                            {
                                                ErrorHelper.PublishErrorMessage(innerException.InnerException.Message, null, null, rootContainer);
                                            }

                                            throw;
                                        }
                                    }
                                }

                                throw;
                            }
                        }
                    }

                    // Runs on both the refreshed and the unrefreshed path while the lock is still
                    // held.
                    InvokeCommand(context, dcr);
                }

                // We must pass the system containing the current command operation.
                var systemDataContainer = context.CommandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
                var allSystems = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, systemDataContainer, "System");

                DataReference systemSelected = null;

                // Finds the system whose Components list contains the component picked at the
                // start; both loops stop at the first match.
                foreach (DataReference systemReference in allSystems)
                {
                    var components = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context.CommandContext, systemReference, "Components");
                    foreach (DataReference component in components)
                    {
                        if (component.Equals(componentSelected))
                        {
                            systemSelected = systemReference;
                            break;
                        }
                    }

                    if (systemSelected != null)
                    {
                         break;
                    }
                }

                // Raised after the lock is released, and only when no earlier step returned or
                // threw.
                FilterAnalysisEvent filterAnalysisEvent = new FilterAnalysisEvent(context.CommandContext, systemSelected);
                filterAnalysisEvent.FilterAnalysis();

                // Because context.View is cast with as, a view that is not a schematic view is
                // passed as null.
                Addin.UpdateCellIdProperties(context.CommandContext, context.View as ProjectSchematicView, dcr);
            }
        }

        /// <summary>
        /// Entry point for the menu command; it does nothing when the subclass finds no container.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Get the ModelDataContainer.
            DataContainerReference mechanicalDataContainer = GetContainer(context);

            // No Mechanical data container was found.
            if (mechanicalDataContainer == null)
            {
                // Stop Execute.
                return;
            }

            InvokeEditModelOperation(context, this, mechanicalDataContainer);
        }

        /// <summary>
        /// All visibility and enabled logic lives in the subclass's UpdateGuiInformation.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            UpdateGuiInformation(guiInformation);
        }

        protected abstract void UpdateGuiInformation(GuiInformationContext guiInformation);
    }
}
