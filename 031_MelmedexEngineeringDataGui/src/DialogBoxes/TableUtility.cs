/*
 * Marks a grid cell invalid with the underdefined color and a tooltip, or valid by clearing the
 * tooltip and restoring the read-only color, the cell's own valid color, or the default editable
 * color.
 */
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
	public static class TableUtility
	{
		public static void SetCellInvalid(GridViewCell cell, string tooltipMessage)
		{
			cell.BackColor = TableView.UnderdefinedColor;
			cell.ToolTipText = tooltipMessage;
		}

		public static void SetCellValid(GridViewCell cell)
		{
			Color color = TableView.ReadWriteCellColor;
			IValidatableCell validatableCell = cell as IValidatableCell;
			if (validatableCell != null)
			{
				color = validatableCell.ValidColor;
			}

			cell.ToolTipText = null;
			cell.BackColor = cell.ReadOnly ? TableView.ReadOnlyCellColor : color;
		}
	}
}
