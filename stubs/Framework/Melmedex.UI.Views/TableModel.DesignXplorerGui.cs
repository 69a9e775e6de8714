// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's table models).
using Melmedex.Utilities.Table;

namespace Melmedex.UI.Views
{
    public abstract partial class TableModel
    {
        /// <summary>The column the rows are grouped by (-1: none).</summary>
        protected int _groupBy = -1;

        /// <summary>An empty cell that takes no edits, shared by the rows that have nothing to show.</summary>
        protected static readonly TableCellInfo EmptyReadOnlyCell = new TableCellInfo(string.Empty, true);

        /// <summary>The user clicked the icon button of a cell.</summary>
        public virtual void OnIconButtonClick(Row row, Column column, TableCellInfo cellData) { }

        /// <summary>Values pasted over a range starting at the cell; true where the model took them.</summary>
        public virtual bool SetRangeValue(Row row, Column column, string[,] values) { return false; }

        /// <summary>Values pasted cell by cell over a selection; true where the model took them.</summary>
        public virtual bool SetRangeValue(System.Collections.Generic.List<CellInsertionValue> values) { return false; }

        protected virtual bool ValidateNewValue(Row row, Column column, object[,] values) { return true; }

        /// <summary>Says which clipboard operation the selection allows.</summary>
        public virtual void GetCopyOption(ClipboardOperationArgs args) { }

        public partial class Coordinate
        {
            /// <summary>The widget the cell shows (its tag the model's object); null for a plain cell.</summary>
            public Melmedex.UI.Toolkit.WidgetBase Widget { get; set; }
        }
    }

    /// <summary>A value typed or pasted into a cell that its spec does not take as it is: the model's ValidateNewValue
    /// says what is committed in its place (ValueToCommit; null commits nothing).</summary>
    public partial class ExceptionalCellEdit
    {
        public enum ExceptionType { OutOfRange, UseManufacturableValue }

        public ExceptionalCellEdit(ExceptionType exception, object userInput, object valueToCommit)
        {
            Exception = exception;
            UserInput = userInput;
            ValueToCommit = valueToCommit;
        }

        public ExceptionType Exception { get; private set; }
        public object UserInput { get; private set; }
        public object ValueToCommit { get; set; }
    }

    /// <summary>A value pasted into one cell.</summary>
    public partial class CellInsertionValue
    {
        public Row Row { get; set; }
        public Column Column { get; set; }
        public string Value { get; set; }
    }

    /// <summary>Asks a table model whether its selection can be copied.</summary>
    public partial class ClipboardOperationArgs
    {
        public ClipboardOption AllowedOperation { get; set; }
    }

    public abstract partial class TreeModel
    {
        /// <summary>What the user typed through a node's edit button; the model returns the cell's new text.</summary>
        public virtual string OnEditButtonClick(TreeNodeInfo node, int column, string value) { return value; }
    }

    public abstract partial class TreeTableModel
    {
        /// <summary>The column the nodes are grouped by (-1: none).</summary>
        protected virtual int GroupByColumn { get { return -1; } }
    }
}
