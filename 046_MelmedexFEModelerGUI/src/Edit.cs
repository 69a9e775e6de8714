using Melviren.FEModeler.RemoteItf;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.FEModeler.Core;
using Melmedex.FEModeler.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using System;
using System.Collections.ObjectModel;

namespace Melmedex.FEModeler.GUI
{
    /// <summary>
    /// Displays Edit in context menu if FE Modeler cell is selected.
    /// Edits FE Modeler cell.
    /// </summary>
    [GuiOperation("Edit...", ImageName = "fe",
                  AllowNestedOperations = true)]
    [ContextMenuEntry(IsDefault = true, Priority = 4.5f)]
    [Visibility(AttributeOptions.Toolbar | AttributeOptions.MainMenu |
                AttributeOptions.ContextMenu)]
    public class Edit : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Opens the selected FE Modeler cell in the editor.
        /// Asks for an input mesh when the cell has none and refreshes the cell first when needed.
        /// </summary>
        /// <param name="context">The context accessible by this operation.</param>
        public void Invoke(GuiOperationContext context)
        {
            // The selection must resolve to an FE Modeler container; every later query and command
            // acts on it.
            DataContainerReference selectedContainer = Addin.GetFEMContainerFromSelection(context.View);

            if (selectedContainer == null)
                throw new InvalidOperationException(Message.Format("We should have a selected FE Modeler container for this operation."));

            bool refreshContainer;

            using (StatusBarMessageHelper helper = new StatusBarMessageHelper(context, this, Message.Format("Starting FE Modeler...")))
            {
                // If this container has no InputMeshes, ask user for InputMesh.
                if (!Addin.HasAtLeastOneInputMesh(context.CommandContext, selectedContainer))
                {
                    // The dialog may be cancelled, so the mesh count is checked again below rather
                    // than assumed.
                    AddInputMesh.AskUserForFileAndInvoke(context);

                    // Still no input mesh means the user backed out of the file dialog; the editor
                    // is not opened on an empty cell.
                    if (!Addin.HasAtLeastOneInputMesh(context.CommandContext, selectedContainer))
                    {
                        // InputMesh cancel case
                        return;
                    }
                }

                // Display message if upstream cell is unfulfilled
                if (IsCellUnfulfilled(context.CommandContext, selectedContainer))
                {
                    // Opening the editor on an unfulfilled cell is refused; the user must update
                    // upstream cells first.
                    MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window,
                                Message.Format("Please update the upstream cell(s) first."),
                                "MELMEDEX Workbench",
                                MessageBoxType.WARNING,
                                MessageBoxButtons.OK);
                    return;
                }

                // sont force la mesh en all cas
                bool forceMeshInGUI = true;

                // Determine if container needs refresh.
                if (DoesContainerNeedRefresh(context.CommandContext, selectedContainer))
                {
                    // When container has not been refreshed or already updated, assume refresh.
                    refreshContainer = true;

                    // Determine if an upstream refresh is required.
                    if (Addin.HasAtLeastOneUpstreamInputMesh(context.CommandContext, selectedContainer))
                    {
                        // Present Message dialog to user when the container is dirty and there are parameters.  If parameters exist, descendant containers
                        // might also be marked dirty.  Present Refresh options to the user for review.
                        if (UIHelpers.ShouldPromptUserToRefreshContainers(context, null, new DataContainerReference[] { selectedContainer }))
                        {
                            // Prompt user if upstream refresh
                            if (!UIHelpers.PromptToRefreshUpstreamData())
                            {
                                // Declining the upstream prompt skips only the refresh; the editor
                                // still opens with the current data.
                                refreshContainer = false;
                            }
                        }
                    }

                    // Refresh the component of the container.
                    if (refreshContainer)
                    {
                        // The refresh needs exactly one component; zero or several is treated as a
                        // broken container.
                        ReadOnlyCollection<DataReference> componentReferences = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, selectedContainer, false);

                        if (componentReferences.Count != 1)
                            throw new InvalidOperationException(Message.Format("We should have a component for this FE Modeler container."));

                        try
                        {
                            // The flag is static and shared, so it is reset in finally even when
                            // the refresh throws, or later refreshes would run as if from Edit.
                            RefreshSetupCommand.EditContext = true;
                            RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentReferences[0]);
                        }
                        finally
                        {
                            RefreshSetupCommand.EditContext = false;
                        }
                    }
                }

                // EditCommand
                EditInvoker.InvokeAndWait(context.CommandContext, selectedContainer, forceMeshInGUI);


                // Runs after the editor command so the editor shows the state left by any refresh
                // above.
                IDsOverviewer.UpdateEditor(context.CommandContext, selectedContainer);
            }

           
        }

        /// <summary>
        /// Shows Edit in the context menu when FE Modeler cell is selected in the schematic.
        /// </summary>
        /// <param name="guiInformation">Container for retrieving information related to the current gui state as needed for the guiItem.</param>
        public void GuiItemCallBack( GuiInformationContext guiInformation )
        {
            // Hidden outside the schematic even when an FE Modeler cell is selected elsewhere.
            guiInformation.Visible = Addin.IsFEMContainerSelected( guiInformation.View ) &&
                                     Addin.IsSchematicView( guiInformation.View );
        }

        /// <summary>
        /// Determines if the container needs to be updated.
        /// </summary>
        /// <param name="context">The context accessible by the query.</param>
        /// <param name="container">Container to validate.</param>
        /// <returns>True if refresh or update required.</returns>
        private bool DoesContainerNeedRefresh(IProtectedContext context, DataContainerReference container)
        {
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);

            if (components != null)
            {
                // Only the first component is checked; an empty collection here would throw rather
                // than return false.
                DataReference component = components[0];

                if (component != null)
                {
                    ComponentState state = GetComponentStateQuery.InvokeAndWait(context, component);

                    if (state != null)
                    {
                        // A completed importation counts as needing refresh even when the
                        // component state does not say so.
                        bool needsUpdate = (Addin.GetImportationStatus(context, container)
                                                 == ImportationStatus.Imported);

                        // NeedsUpdate wins regardless of importation status.
                        if (state.State == State.NeedsUpdate)
                            return true;

                        return needsUpdate;
                    }
                }
            }

            // Missing component or state means no refresh is attempted.
            return false;
        }

        /// <summary>
        /// Determines if the container's upstream is unfulfilled.
        /// </summary>
        /// <param name="context">The context accessible by the query.</param>
        /// <param name="container">Container to validate.</param>
        /// <returns>True if the container upstream is unfulfilled.</returns>
        private bool IsCellUnfulfilled(IProtectedContext context, DataContainerReference container)
        {
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);

            if (components != null)
            {
                // As in DoesContainerNeedRefresh, only the first component decides, and an empty
                // collection would throw.
                DataReference component = components[0];

                if (component != null)
                {
                    ComponentState state = GetComponentStateQuery.InvokeAndWait(context, component);

                    if (state != null)
                    {
                        return (state.State == State.Unfulfilled);
                    }
                }
            }

            // Unknown state is not treated as unfulfilled, so Edit goes ahead.
            return false;
        }
    }
}
