// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    /// <summary>What a table view keeps of its look between showings of a model: column widths, which columns the
    /// user may resize, collapsed groups and the tag of the selected row.</summary>
    public partial class TableViewUIState
    {
        public List<float> ColumnWidth { get; } = new List<float>();
        public List<bool> ColumnResizable { get; } = new List<bool>();
        public Dictionary<string, bool> CollapsedRows { get; } = new Dictionary<string, bool>();
        public object SelectedTag { get; set; }

        public void ClearCurrentFocusedCells() { SelectedCell = new Melmedex.UI.Toolkit.Drawing.Point(); }
    }
}
