// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public partial class GridControlCell
    {
        public string Text { get; set; }
        public bool ReadOnly { get; set; }
    }

    public partial class GridControlRow
    {
        public List<GridControlCell> Cells { get; } = new List<GridControlCell>();
    }

    public partial class GridControlColumn
    {
        public string Text { get; set; }
    }

    /// <summary>A simple grid: rows of text cells, one a column.</summary>
    public partial class GridControl : Control
    {
        public GridControlColumns Columns { get; }
        public GridControlRows Rows { get; }

        public GridControl()
        {
            Columns = new GridControlColumns();
            Rows = new GridControlRows(this);
        }

        public partial class GridControlColumns : List<GridControlColumn>
        {
            public GridControlColumn Add()
            {
                GridControlColumn column = new GridControlColumn();
                Add(column);
                return column;
            }
        }

        public partial class GridControlRows : List<GridControlRow>
        {
            private readonly GridControl owner;

            public GridControlRows(GridControl owner) { this.owner = owner; }

            /// <summary>A row with a cell for each column.</summary>
            public GridControlRow Add()
            {
                GridControlRow row = new GridControlRow();
                for (int i = 0; i < owner.Columns.Count; i++) row.Cells.Add(new GridControlCell());
                Add(row);
                return row;
            }
        }
    }
}
