// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Utilities.Table;

namespace Melmedex.UI.Views
{
    /// <summary>The model of a table view: its rows, columns and cells.</summary>
    public abstract partial class TableModel : ViewModel
    {
        public abstract List<Row> GetRows();

        public abstract List<Column> GetColumns();

        public abstract TableCellInfo GetCellData(Row row, Column column);

        public virtual bool SetCellValue(Row row, Column column, string value) { return false; }

        protected static TableCellInfo CreateEmptyReadOnlyCell() { return new TableCellInfo(string.Empty, true); }
    }

    /// <summary>A cell's value and whether it is read-only.</summary>
    public partial class TableCellInfo
    {
        public TableCellInfo(object value) : this(value, false) { }

        /// <summary>A cell of a value holds a text spec of its own (its group, label and access set by the table's model,
        /// 018), read-only as the cell is.</summary>
        public TableCellInfo(object value, bool isReadOnly)
        {
            Value = value;
            IsReadOnly = isReadOnly;
            Spec = new Melmedex.Core.DataSpecs.StringSpec { Access = isReadOnly ? Melmedex.Core.DataSpecs.SpecAccess.ReadOnly : Melmedex.Core.DataSpecs.SpecAccess.Writable };
        }

        public object Value { get; set; }
        public bool IsReadOnly { get; private set; }
    }
}
