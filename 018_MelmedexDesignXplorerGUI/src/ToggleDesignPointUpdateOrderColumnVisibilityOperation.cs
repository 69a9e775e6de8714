/*
 * Flips whether a DX table model shows its update order column, and controls the context menu
 * entry for it. The callback shows the entry only for a tabular view whose model has DX data and
 * can display the column, and labels it for the action a click would take. Invoke does not use the
 * callback's view: it looks up the view named "TabularDataView" in the workspace.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Views;
namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Toggle the update order column visibility.
    /// </summary>
    [GuiOperation("Toggle Update Order Column Visibility", IsNestableOperation = true)]
    [ApplicableView("TabularDataView")]
    [ToggleVisibility(typeof(TableModel.Coordinate))]
    [ContextMenuEntry(Priority = 10.1f)]
    [Visibility(AttributeOptions.HiddenInNavigationUI | AttributeOptions.VisibleInWorkbench)]
    public class ToggleDesignPointUpdateOrderColumnVisibilityOperation : GuiOperation
    {
        /// <inheritdoc/>
        public override void Invoke(GuiOperationContext context)
        {
            IWorkspace workspace = context.Workspace;

            TabularView tabularView = workspace.GetView("TabularDataView") as TabularView;
            if (tabularView == null)
                return;

            DXTableModel model = tabularView.TableModel as DXTableModel;
            if (model != null)
                model.IsUpdateOrderColumnVisible = !model.IsUpdateOrderColumnVisible;
        }

        /// <inheritdoc/>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // An entry that is already hidden stays hidden, and no model checks are made.
            if (!context.Visible)
                return;

            // Hidden by default, so every early return below leaves the entry off.
            context.Visible = false;

            IView view = context.View;

            TabularView tabularView = view as TabularView;
            if (tabularView == null)
                return;

            DXTableModel model = tabularView.TableModel as DXTableModel;
            if (model != null && model.DXTabularData != null && model.CanDisplayUpdateOrderColumn)
            {
                context.Visible = true;
                // The label names the opposite of the current state: a visible column gives "Hide
                // Update Order".
                context.Text = model.IsUpdateOrderColumnVisible
                    ? Melmedex.Core.Locale.Message.Format("Hide Update Order")
                    : Melmedex.Core.Locale.Message.Format("Show Update Order");
            }
        }
    }
}
