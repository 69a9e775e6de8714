// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public partial class View
    {
        private string viewName;

        /// <summary>A view registered under its own name.</summary>
        public View(string name) : this() { viewName = name; }

        public virtual string TabText { get; set; }

        public virtual string ViewMenuText { get { return Name; } }

        /// <summary>What the view shows (a toolkit control).</summary>
        public Melmedex.UI.Toolkit.Control Control { get; set; }

        public bool Visible { get; set; } = true;

        /// <summary>The view shows old content: it is drawn again when next shown.</summary>
        public bool Dirty { get; set; }

        protected virtual void SaveForContext(IDictionary<string, object> data) { }

        protected virtual void RestoreContext(IDictionary<string, object> data) { }
    }

    /// <summary>The state a view keeps of a model (expanded nodes, selection, scroll).</summary>
    public partial class ViewUIState
    {
    }

    public partial class TableViewUIState : TreeViewUIState
    {
        /// <summary>How each column sizes itself, the tree column first.</summary>
        public List<Melmedex.UI.Toolkit.GridViewAutoSizeMode> ColumnAutoSizeMode { get; } = new List<Melmedex.UI.Toolkit.GridViewAutoSizeMode>();

        /// <summary>The focused cell: column (X) and row (Y).</summary>
        public Melmedex.UI.Toolkit.Drawing.Point SelectedCell { get; set; }

        /// <summary>Focuses a cell (column, row) of the view, with the text it shows.</summary>
        public void SetFocusedCell(int column, int row, object view, string text) { SelectedCell = new Melmedex.UI.Toolkit.Drawing.Point(column, row); }
    }

    public partial class TreeViewUIState : ViewUIState
    {
        public enum NodeCollapsedState { Expanded, Collapsed }

        private readonly Dictionary<object, NodeCollapsedState> collapsed = new Dictionary<object, NodeCollapsedState>();

        public void SetNodeCollapsedState(object node, NodeCollapsedState state, bool recursive) { collapsed[node] = state; }
    }
}
