// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>What a table view keeps of its look between showings of a model: column sizes, collapsed groups and
    /// the focused cell (by its row and column, or by the tag and text of the row it is on).</summary>
    public class TableViewUIState
    {
        public List<float> ColumnWidth { get; } = new List<float>();
        public List<GridViewAutoSizeMode> ColumnAutoSizeMode { get; } = new List<GridViewAutoSizeMode>();
        public List<bool> ColumnResizable { get; } = new List<bool>();
        public Dictionary<string, bool> CollapsedRows { get; } = new Dictionary<string, bool>();
        public object SelectedTag { get; set; }
        public System.Drawing.Point SelectedCell { get; private set; } = System.Drawing.Point.Empty;
        public object FocusedTag { get; private set; }
        public string FocusedText { get; private set; }

        public void SetFocusedCell(int row, int column, object tag, string text)
        {
            SelectedCell = new System.Drawing.Point(row, column);
            FocusedTag = tag;
            FocusedText = text;
        }

        public void ClearCurrentFocusedCells()
        {
            SelectedCell = System.Drawing.Point.Empty;
            FocusedTag = null;
            FocusedText = null;
        }
    }
}
