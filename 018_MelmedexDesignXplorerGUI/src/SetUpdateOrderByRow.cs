using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;

namespace Melmedex.DesignXplorer.GUI
{
	/// <summary>
	/// GUI operation for Setting Update Order By Row of Parametric Table.
	/// </summary>
    [GuiOperation("Set Update Order by Row"), ApplicableView("TabularDataView"),
        Visibility(AttributeOptions.Visible | AttributeOptions.Enabled | AttributeOptions.Unchecked),
        ContextMenuEntry(Priority = 10.1f),
		ToggleVisibility(typeof(Coordinate))]
	public class SetUpdateOrderByRow : GuiOperation
	{
	    /// <summary>
        /// Invokes this GUI operation on a particular cell tag.
	    /// </summary>
		public override void Invoke(GuiOperationContext context)
		{
		    // The table is looked up by view name, not taken from the invoking view, so this needs
		    // the tabular view to exist.
		    if ((context.Workspace.GetView("TabularDataView") as TabularView) is not { } tabularView)
		    {
				return;
		    }

		    if (((tabularView).TableModel as DXTableModel) is not { } tableModel)
		    {
		        return;
		    }

		    // The visible column sort order becomes the update order passed to every table behind
		    // the model.
		    var updateOrder = new List<string>(tableModel.GetSortedColumns());
			foreach (DataReference parametricTable in context.View.GetTables(tableModel))
				SetUpdateOrderByRowCommand.InvokeAndWait(context.CommandContext, parametricTable, updateOrder);

			// The update order column is shown so the new order is visible right away.
			tableModel.IsUpdateOrderColumnVisible = true;
		}

		public override void GuiItemCallBack(GuiInformationContext context)
		{
			if (!context.Visible)
				 return;

			// Hidden by default unless the view is a tabular view whose tables all allow an update
			// order.
			context.Visible = false;

		    if ((context.View as TabularView) is not { } tabularView)
		    {
                return;
		    }

		    if ((tabularView.TableModel as DXTableModel) is not { } tableModel)
		    {
                return;
		    }

		    context.Visible = CanSetUpdateOrderByRow(context, tableModel);
		}
		
		/// <summary>
		/// Determines whether the tables represented by the given <paramref name="tableModel"/> can have
		/// their update order set.
		/// </summary>
		/// <param name="context">The GUI context.</param>
		/// <param name="tableModel">Some table model of a Design of Experiment table of a Design Point Table.</param>
		/// <returns><code>true</code> if <paramref name="tableModel"/> corresponds to a Design of Experiment table with a defined order by column, otherwise <code>false</code>.</returns>
		internal static bool CanSetUpdateOrderByRow(GuiInformationContext context, DXTableModel tableModel)
		{
			// An empty table set returns false, so the entry stays hidden when no table is behind
			// the model.
			bool atLeastOneTable = false;
		    
			foreach (DataReference dataReference in context.View.GetTables(tableModel)) {
				// Any table that is not a parametric table hides the entry for the whole
				// selection.
				if (dataReference.Type != "ParametricTable")
					return false;

                // Properties are read under a read lock on each table's container.
                using (context.QueryContext.ContainerReadLock(dataReference.Container)) {
					if ((bool)context.QueryContext.Project.GetProperty(dataReference,
						"HasUpdateOrder") == false)
						return false;

					// A table with no rows has nothing to order.
					if ((int)context.QueryContext.Project.GetProperty(dataReference, "DimRow") < 1)
						return false;
				}
				atLeastOneTable = true;
			}

			return atLeastOneTable;
		}
	}
}
