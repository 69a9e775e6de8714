// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Utilities.Table;

namespace Melmedex.UI.Views
{
    public abstract partial class TableModel
    {
        /// <summary>What the user typed through a cell's edit button; the model returns the cell's new text.</summary>
        public virtual string OnEditButtonClick(Row row, Column column, string value) { return value; }

        public virtual bool OnDragEnter(DragEventArgs args, View view, Row row, Column column) { return false; }

        public virtual void OnDragMove(DragEventArgs args, View view, Row row, Column column) { }

        public virtual void OnDragDrop(DragEventArgs args, View view, Row row, Column column) { }

        /// <summary>The view showing the model became the active one, or stopped being it.</summary>
        public virtual void OnActivated(View view, bool explicitelyActivated) { }

        public virtual void OnDeactivated(View view, bool explicitelyDeactivated) { }

        /// <summary>Lets the model adjust the view's saved state (selection, sizes) when the view hooks it.</summary>
        protected virtual void AdjustSavedUIState(View view, bool forModelHook) { }

        public virtual Column.ColumnFilter FilterOption(int columnIndex) { return Column.ColumnFilter.None; }

        public virtual bool IsOperationSupported(TableModelOptions operation, Row row, Column column) { return false; }

        protected virtual bool SetUnitForColumn(Column column, string value) { return false; }

        /// <summary>The columns the rows are sorted by (their indexes, comma separated; empty: unsorted).</summary>
        protected virtual string SortedColumns { get; set; }

        /// <summary>Whether the view offers to delete a row of the model.</summary>
        public bool AllowDeleteRow { get; set; } = true;

        /// <summary>A cell showing a value's unit, of the units of its quantity.</summary>
        public static TableCellInfo CreateUnitCell(string quantityType, string unit, bool isReadOnly)
        {
            return new TableCellInfo(unit, isReadOnly);
        }

        /// <summary>The view that showed the model is closing (the model holds nothing to release here).</summary>
        public virtual void Dispose() { }
    }
}
