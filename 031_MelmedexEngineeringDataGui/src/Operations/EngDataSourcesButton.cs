/*
 * Shows and hides the "Resource Filter" view listing engineering data sources, and keeps one
 * static loaded flag shared by all workspaces. Showing it brings up the view's pane and binds the
 * workspace's ContainersTableModel. Hiding it unhooks that model, hides the view and points the
 * OutlineModel at the model's container. Invoke switches between the two according to whether the
 * view is among the visible views. The toolbar and menu item is offered only while
 * EditEngineeringData reports editing, the layout is the engineering data workpage and the Data
 * view shows the OutlineModel.
 */
namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.EngineeringData.Gui.Models;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit.WindowManager;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;
    using Melmedex.EngineeringData.Commands;

    [ApplicableView(TabSourceType = Addin.EngineeringDataBackEndId)]
    [ContextMenuEntry(Priority = 30.1F)]
    [ToolbarButton(Priority = 30.6F, ToolTipText = "Engineering Data Sources")]
    [GuiOperation("Engineering Data Sources", ImageName = "EngDataLibrary16x16")]
    [Preferences("EngDataSources", AttributePreferences.PinAdjustable)]
    [Visibility(AttributeOptions.Hide | AttributeOptions.ShowChecked | AttributeOptions.ShowMultipleSelected)]
    public class EngDataSourcesButton : IGuiOperation, IGuiOperationContainer
    {
        #region static methods

        /// <summary>
        /// Show sets it true unless it returns false early; Hide sets it false once the view is
        /// found. BeginEdit reads it to decide whether to hide the view.
        /// </summary>
        private static bool _bEngDataSourcesLoaded = false;

        //Hide the Engineering Data Sources
        internal static bool HideEngDataSources(Workspace workspace)
        {
            // Returns false and leaves the flag unchanged when the view is missing or is not a
            // TableView.
            View engDataSourcesView = workspace.GetView("Resource Filter", true);
            if (engDataSourcesView == null)
                return false;

            TableView engDataSourcesTableView = engDataSourcesView as TableView;
            if (engDataSourcesTableView == null)
                return false;

            var containerItemsTableModel = ContainersTableModel.Instance(workspace);

            // Unhooks and hides only when the view is visible. The UPDATE lets the model's
            // remaining observers refresh.
            if (IsViewActive(engDataSourcesView))
            {
                if (containerItemsTableModel != null)
                {
                    engDataSourcesTableView.UnhookViewModel(containerItemsTableModel);
                    containerItemsTableModel.NotifyObservers(ViewModelEvent.UPDATE);
                }

                engDataSourcesTableView.Workspace.HideView("Resource Filter");
            }

            // Runs even when the view was already hidden. It assumes an OutlineModel exists
            // whenever a ContainersTableModel does.
            if (containerItemsTableModel != null)
            {
                OutlineModel.Instance(workspace).Container = containerItemsTableModel.Container;
            }
            _bEngDataSourcesLoaded = false;

            return true;
        }

        //Show the Engineering Data Sources
        internal static bool ShowEngDataSources(Workspace workspace)
        {
            View engDataSourcesView = workspace.GetView("Resource Filter", true);
            if (engDataSourcesView == null)
                return false;

            TableView engDataSourcesTableView = engDataSourcesView as TableView;
            if (engDataSourcesTableView == null)
                return false;

            // When the view is already visible, only the flag changes and the model binding is
            // left as it is.
            if (!IsViewActive(engDataSourcesView))
            {
                Pane window = workspace.GetPane(engDataSourcesView);
                // No pane means a false return with the flag left unchanged.
                if (window == null)
                    return false;
                window.WindowManager.Show(window);

                var containerItemsTableModel = ContainersTableModel.Instance(workspace);

                if (containerItemsTableModel != null)
                {
                    // add the view model to the table view
                    if (!object.ReferenceEquals(engDataSourcesTableView.TableModel, containerItemsTableModel))
                    {
                        // Assigned only when a different model is shown, so repeated shows don't
                        // reassign the same model.
                        engDataSourcesTableView.TableModel = containerItemsTableModel;
                    }

                    containerItemsTableModel.NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
            _bEngDataSourcesLoaded = true;

            return true;
        }


        // Check if view is active (Active means it is Visible and in focus)
        public static bool IsViewActive(View view)
        {
            // Active here means only that the view is among the visible views, compared by
            // reference; focus is not checked.
            foreach (var visibleView in view.Workspace.GetVisibleViews())
            {
                if (object.ReferenceEquals(view, visibleView))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool isEngDataSourcesLoaded()
        {
            return _bEngDataSourcesLoaded;
        }

        #endregion

        #region define Operation

        public void Invoke(GuiOperationContext context)
        {
            InvokeImpl(context);
        }

        public static void InvokeImpl(GuiOperationContext context)
        {
            // Assumes the view exists, because IsViewActive dereferences it.
            View engDataSourcesView = context.Workspace.GetView("Resource Filter", true);

            if (IsViewActive(engDataSourcesView))
            {
                EngDataSourcesButton.HideEngDataSources(engDataSourcesView.Workspace);
            }
            else
            {
                EngDataSourcesButton.ShowEngDataSources(engDataSourcesView.Workspace);
            }
        }

        /// <summary>
        /// Each check that fails hides and disables the item and stops the later checks. The
        /// checked state is read from the active workspace, not from context.View's workspace.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!EditEngineeringData.IsEditingED(context.Workspace)) //this should be done by ToggleVisibilityContainerType attribute, but currently it doesn't work for a workspace, so do it manually
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // Only when launching Edit from the ED is active;
            // has to be done manually, because otherwise the button will appear in ALL contexts menus
            // (i.e. also Textbox, Combobox...) which obviously leads to a mess.
            if (context.View.Workspace.Layout != "EngineeringDataWorkpage")
            {
                context.Visible = context.Enabled = false;
                return;
            }

            TableView dataView = context.View.Workspace.GetView("Data") as TableView;
            // True only after BeginEdit has bound this workspace's OutlineModel to the Data view.
            if ((dataView != null) && object.ReferenceEquals(dataView.TableModel, OutlineModel.Instance(dataView.Workspace)))
            {
                context.Visible = context.Enabled = true;
            }
            else
            {
                context.Visible = context.Enabled = false;
            }

            View engDataSourcesView = UIManager.Instance.GetActiveWorkspace().GetView("Resource Filter");
            context.Checked = (engDataSourcesView != null) && EngDataSourcesButton.IsViewActive(engDataSourcesView);
        }
        #endregion
    }
}
