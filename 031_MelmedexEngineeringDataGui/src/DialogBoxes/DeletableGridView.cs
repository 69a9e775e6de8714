using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
	/// <summary>
	/// This class uses the information passed in to construct an editable 
	/// TableView. 
	/// </summary>
	internal class DeletableGridView<TRow, TColumn> : CustomGridView<TRow, TColumn> where TRow : class where TColumn : class
	{
		/// <summary>
		/// Row 0 holds the header cells, so it is never offered for deletion; with an edit row, the
		/// last row is protected too.
		/// </summary>
		internal DeletableGridView(GridView view, bool hasEditRow) : base(view, hasEditRow, false) {
			MenuItem deleteItem = new MenuItem("Delete") { Image = Melmedex.EngineeringData.Gui.Addin.Images["Delete16x16"] };
			deleteItem.Clicked += delegate(object sender, MenuItemClickEventArgs args)
			{
				// A set, so a row selected through several cells is removed only once.
				Set<GridViewRow> deletedRows = new Set<GridViewRow>();
				foreach (GridViewCell cell in Table.SelectedCells)
				{
					GridViewRow row = Table.Rows[cell.StartRowIndex];
					// don't allow deletion of headers or the last row (indicating a row that can be edited to add a new row)
					// we need to check for hasEditRow here, as the last row is also optically marked as an edit row
					if (row.Index != 0 && (!hasEditRow || row.Index != Table.RowCount - 1))
					{
						deletedRows.Add(row);
					}
				}
				// Nothing deletable was selected; skip the update cycle and revalidation.
				if (deletedRows.Count < 1)
				{
					return;
				}
				Table.BeginUpdate();
				Table.SuspendLayout();
				try
				{
					// Rows are removed by their current Index, read at removal time, so earlier
					// removals shifting later rows do not misalign the next one.
					foreach (GridViewRow row in deletedRows)
					{
						Table.Rows.RemoveAt(row.Index);
					}
				}
				finally
				{
					Table.ResumeLayout();
					Table.EndUpdate();
				}
				// Revalidate after the rows are gone, since removed rows may have caused or
				// cleared errors.
				Validate();
			};

			ContextMenu deleteMenu = new ContextMenu();
			deleteMenu.Items.Add(deleteItem);

			// disable deletion of last row
			//
			Table.BeforeShowContextMenu += delegate(object sender, GridViewContextMenuEventArgs args)
			{
				// Read-only tables never show the delete menu.
				if (IsReadonly)
				{
					return;
				}
				// The menu is shown as soon as any selected cell sits on a deletable row; Show is
				// called only once.
				foreach (GridViewCell cell in args.SelectedCells)
				{
					GridViewRow row = Table.Rows[cell.StartRowIndex];
					// don't allow deletion of headers or the last row (indicating a row that can be edited to add a new row)
					// we need to check for hasEditRow here, as the last row is also optically marked as an edit row
					if (row.Index != 0 && (!hasEditRow || row.Index != Table.RowCount - 1))
					{
						deleteMenu.Show(args.GlobalLocation);
						break;
					}
				}
			};
		}
	}
}
