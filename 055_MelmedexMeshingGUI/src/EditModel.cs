/*
 * Opens the meshing editor for the model container behind the current schematic selection and
 * keeps the context-menu entry's state in step with that container. Invoke resolves the container,
 * then refuses to open if no container in its system is fulfilled and no geometry is attached.
 * Otherwise it optionally refreshes upstream data while holding an editor lock, opens the model
 * for editing, and then syncs the schematic by filtering analyses for the owning system and
 * updating cell id properties. GuiItemCallBack runs separately to set the entry's visibility, icon
 * and enabled state.
 */
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core;
using Melmedex.Meshing.Core.Commands;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using System;
using System.Collections.Generic;
using Core = Melmedex.Core;
using data = Melmedex.Core.DataModel;
using UIManager = Melmedex.UI.UIManager;
using Toolkit = Melmedex.UI.Toolkit;
using ProjectSchematic = Melmedex.ProjectSchematic;
using Addins = Melmedex.Addins;
using Helpers = Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Reflection;
using Melmedex.Meshing.Core.Queries;

namespace Melmedex.Meshing.GUI
{
    [GuiOperation(@"Edit..."
       , ImageName = "geometry"
       , AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.4f
       , IsDefault = true)]
    [Visibility(AttributeOptions.VisibleInSchematicView |
            AttributeOptions.VisibleWhenNoLicenseToEdit | AttributeOptions.RequiresSelection)]
    public class EditModel : IGuiOperation,
       IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // A null result means the view holds no model container to edit, so the command ends
            // quietly without a status message or any error dialog.
            var containerReference = Addin.GetModelDataContainer(context.View,
               context.Project);
            if (containerReference == null) 
            {
              return;
            }

            var messageString = Message.Format("Starting Meshing...");
            // The status bar message lasts for the whole operation, including the early returns
            // below, and is removed when this block is disposed.
            using (StatusBarMessageHelper item = new StatusBarMessageHelper(context,
               this,
               messageString))
            {
                var system = ProjectHierarchyHelpers.GetSystemForContainer(context.CommandContext, containerReference);
                var containersInSystem = ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context.CommandContext,
                   system);

                // The operation is blocked only when both conditions hold: every container in the
                // system is unfulfilled and the system has no geometry attached.
                if (StateHelper.AreAllContainersUnfulfilled(context.CommandContext, containersInSystem) && !Melmedex.Meshing.Core.Addin.IsGeometryAttached(context.CommandContext, system))
                {
                    MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window, Message.Format("Geometry data is required in order to perform this operation."), "MELMEDEX Workbench", MessageBoxType.Error, MessageBoxButtons.OK);
                    return;
                }

                // requiresRefresh starts true whenever any container needs a refresh and becomes
                // false only if the helper says to prompt and the user then declines, so a refresh
                // with no prompt goes ahead without asking.
                var requiresRefresh = false;
                if (StateHelper.IsAnyContainerRefreshRequired(context.CommandContext, containersInSystem))
                {
                    requiresRefresh = true;
                    if (Helpers.UIHelpers.ShouldPromptUserToRefreshContainers(context,
                       new Helpers.ParameterValueRefreshPendingCallback(Addin.ParameterValueRefreshPending), containersInSystem) &&
                       !Helpers.UIHelpers.PromptToRefreshUpstreamData())
                    {
                        // The user has disallowed refreshing upstream containers.
                        // We'll continue opening the meshing editor without refresh.
                        requiresRefresh = false;
                    }
                }

                // The lock covers the refresh and the edit call, and it is released when the block
                // exits, whether the commands finish or throw.
                using (var editorLocker = new EditorLocker(context.CommandContext,
                   containerReference))
                {
                    if (requiresRefresh)
                    {
                        // Upstream states are checked for all containers in the system before
                        // anything is started, so a failure here happens before the editor is
                        // launched.
                        Addin.VerifyUpstreamContainerStatesValidForRefreshForMultipleDownstreamContainers(context.CommandContext,
                           containersInSystem);
                        // The editor is started without recording, so the call is kept out of the
                        // recorded command history.
                        using (context.CommandContext.DisableRecording())
                        {
                            StartMeshingEditor.InvokeAndWait(context.CommandContext,
                               containerReference, false, true);
                        }

                        // Only the first component returned for the container is refreshed; an
                        // empty list skips the refresh entirely.
                        var references = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext,
                           containerReference, false);
                        if (references.Count > 0)
                        {
                            try
                            {
                                RefreshComponentCommand.InvokeAndWait(context.CommandContext, references[0]);
                            }
                            catch (CommandFailedException ex)
                            {
                                // A RefreshFailedException nested two levels deep means the
                                // refresh itself failed, so the editor started above is shut down
                                // before the exception goes back to the caller.
                                foreach (var innerException in ex.InnerExceptions)
                                {
                                    if (innerException.InnerException is RefreshFailedException)
                                    {
                                        using (context.CommandContext.DisableRecording())
                                        {
                                            ExitMeshingEditor.InvokeAndWait(context.CommandContext, containerReference, false);
                                            // Throwing inside the using block still disposes the
                                            // recording scope on the way out, and the exception
                                            // stays the original CommandFailedException.
                                            throw;
                                        }
                                    }
                                }

                                // Any other command failure is rethrown unchanged and leaves the
                                // editor running.
                                throw;
                            }
                        }
                    }

                    // The edit runs only after the optional refresh, and the lock is still held
                    // while it does.
                    Melmedex.Meshing.Core.Commands.EditModel.InvokeAndWait(context.CommandContext,
                       containerReference, true);
                }

                // Find the simulation model component in the selection
                var selecteds = context.View.GetSelection<DataReference>();
                DataContainerReference reference = null;
                DataReference simulationModelDataReference = null;
                // The loop stops at the first selected component whose container type is
                // SimulationModel; if none matches, simulationModelDataReference stays null.
                foreach (DataReference selected in selecteds)
                {
                    if(selected.Type == "Component")
                    {
                        reference = Helpers.DataModelHelper.GetProperty<DataContainerReference>(context.CommandContext, selected, "DataContainer");
                        if (context.Project.GetContainerType(reference) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                        {
                            simulationModelDataReference = selected;
                            break;
                        }
                    }
                }

                DataReference systemDataReference = null;
                // Systems are found by scanning the project schematic's static container for every
                // data reference of type System.
                var staticContainer = context.CommandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID); //Project Schematic Container
                var dataReferenceSystems = Helpers.ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, staticContainer, "System"); //Reference Systems;
                // The outer loop ends once the inner loop finds the system whose Components list
                // contains the simulation model component; if no system contains it,
                // systemDataReference stays null.
                foreach (var dataReferenceSystem in dataReferenceSystems)
                {
                    var components = Helpers.DataModelHelper.GetProperty<IEnumerable<DataReference>>(context.CommandContext,
                       dataReferenceSystem,
                       "Components");//System Components
                    foreach (var component in components)
                    {
                        if (component.Equals(simulationModelDataReference))
                        {
                            systemDataReference = dataReferenceSystem;
                            break;
                        }
                    }

                    if (systemDataReference != null)
                    {
                        break;
                    }
                }

                // The system found above, which may be null, is handed to the analysis filter once
                // editing has begun.
                var filterAnalysisEvent = new FilterAnalysisEvent(context.CommandContext, systemDataReference);
                filterAnalysisEvent.FilterAnalysis();

                // The view is cast with as, so a view that is not a ProjectSchematicView is passed
                // as null.
                Addin.UpdateCellIdProperties(context.CommandContext, context.View as ProjectSchematic.View.ProjectSchematicView, containerReference);
            }
        }

        /// <summary>
        /// Each check is applied in turn and the first one that matches wins, so a container that
        /// is missing or holds an imported mesh hides the entry. During a design point update the
        /// entry is disabled and its Visible value is left unchanged. A shared component keeps the
        /// entry visible but disabled.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            var guiOperationContext = guiInformation.QueryContext;
            var containerReference = Addin.GetModelDataContainer(guiInformation.View,
               guiOperationContext.Project);
            if (containerReference == null)
            {
                guiInformation.Visible = false;
                return;
            }

            if (Melmedex.Meshing.Core.Addin.IsItAnImportedMesh(containerReference, guiOperationContext))
            {
                guiInformation.Visible = false;
                return;
            }

            // The icon is set before the design point check, so it is applied even when that check
            // disables the entry.
            guiInformation.Image = "mechanical";

            if (Melmedex.Meshing.Core.Addin.IsRunningDesignPointUpdate(guiOperationContext, containerReference))
            {
                guiInformation.Enabled = false;
                return;
            }

            guiInformation.Visible = true;

            var dataReference = guiInformation.View.GetSingleUISelection <DataReference>();

            // Only a single selection is checked; the shared query runs only when exactly one
            // DataReference is selected.
            if (dataReference != null && IsComponentSharedQuery.InvokeAndWait(guiOperationContext, dataReference))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
