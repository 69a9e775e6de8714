/*
 * Lays out a grid with one column per data object and one row per cell factory: CreateCells
 * appends a column and asks each factory for the cell in its Index row, while SetHeaderCells only
 * labels the rows and turns off their automatic sizing.
 */
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
	internal class ColumnFactory<T> : ICellsFactory<T> where T : class
	{
		public List<ICellFactory<T>> CellFactories { get; set; }

		public void SetHeaderCells(GridView view)
		{
			foreach (var cellFactory in CellFactories)
			{
				// Rows are appended until the factory's Index exists, so an Index of 3 on a
				// two-row grid adds two rows.
				while (cellFactory.Index >= view.RowCount)
				{
					view.Rows.Add();
				}
				var row = view.Rows[cellFactory.Index];
				row.AutoSizeMode = GridViewAutoSizeMode.None;
				row.HeaderCell.Text = cellFactory.RowHeaderName;
			}
		}
		public virtual void CreateHeaderCells(GridView view)
		{
			throw new System.NotSupportedException();
		}
		public virtual void CreateCells(GridView view, T data)
		{
			// add a new column for the needed cells
			var column = view.Columns.Add();

			foreach (var cellFactory in CellFactories)
			{
				while (cellFactory.Index >= view.RowCount)
				{
					view.Rows.Add();
				}
				var row = view.Rows[cellFactory.Index];
				view.Cells.SetCell(row.Index, column.Index, cellFactory.CreateCell(data, row, column));
				row.HeaderCell.Text = cellFactory.RowHeaderName;
			}
		}

	}
}
