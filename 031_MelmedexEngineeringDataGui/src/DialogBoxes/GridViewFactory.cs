using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Utilities;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
	/// <summary>
	/// Checkbox cell whose background follows its read-only state, with empty row and column change
	/// hooks for subclasses.
	/// </summary>
	internal class CustomBoxCell : GridViewCheckBoxCell, ICustomCell
	{
		/// <summary>
		/// should not be instantiated in other classes but children
		/// </summary>
		protected CustomBoxCell() { }

		protected override void OnReadOnlyChanged(EventArgs args) {
			base.OnReadOnlyChanged(args);
			// Keeps the colour in step with editability so read-only cells look different from
			// editable ones.
			BackColor = ReadOnly ? Melmedex.UI.Views.TableView.ReadOnlyCellColor : Melmedex.UI.Views.TableView.ReadWriteCellColor;
		}

		/// <summary>
		/// this is handling the row changed callback
		/// </summary>
		/// <param name="cell"></param>
		public virtual void RowChanged(GridViewCell cell)
		{
		}
		/// <summary>
		/// this is handling the column changed callback
		/// </summary>
		/// <param name="cell"></param>
		public virtual void ColumnChanged(GridViewCell cell)
		{
		}
	}
	/// <summary>
	/// Lays data out one row per item: row 0 holds headers and each factory fills the column given
	/// by its Index.
	/// </summary>
	internal class RowFactory<T> : ICellsFactory<T> where T : class
	{
		public List<ICellFactory<T>> CellFactories { get; set; }

		/// <summary>
		/// Row layouts put headers in row 0 through CreateHeaderCells instead.
		/// </summary>
		public virtual void SetHeaderCells(GridView view)
		{
			throw new System.NotSupportedException();
		}
		public virtual void CreateHeaderCells(GridView view)
		{
			// add a row for the header cells
			if (view.RowCount == 0)
			{
				// Row 0 is reserved for headers; it is only created when the grid is empty.
				view.Rows.Add();
			}
			foreach (var cellFactory in CellFactories)
			{
				// Adds columns until the factory's Index exists, so factories may name columns out
				// of order or leave gaps.
				while (cellFactory.Index >= view.ColumnCount)
				{
					view.Columns.Add();
				}

				var col = view.Columns[cellFactory.Index];
				// A positive Width fixes the column; zero or less fills the remaining space with a
				// minimum of 100.
				col.AutoSizeMode = cellFactory.Width > 0 ? GridViewAutoSizeMode.None : GridViewAutoSizeMode.Fill;
				col.MinimumWidth = cellFactory.Width > 0 ? cellFactory.Width : 100;
				var header = new GridViewTextCell(cellFactory.ColumnHeaderName) { BackColor = Melmedex.UI.Views.TableView.ColumnLabelColor };
				view.Cells.SetCell(0, col.Index, header);
			}
		}
		/// <summary>
		/// Appends one row for the item; it never replaces an existing row.
		/// </summary>
		public virtual void CreateCells(GridView view, T data)
		{
			// add a new row for the needed cells
			GridViewRow row = view.Rows.Add();
			foreach (var cellFactory in CellFactories)
			{
				while (cellFactory.Index >= view.ColumnCount)
				{
					view.Columns.Add();
				}

				GridViewColumn col = view.Columns[cellFactory.Index];

				view.Cells.SetCell(row.Index, col.Index, cellFactory.CreateCell(data, row, col));
			}
		}

	}
}
