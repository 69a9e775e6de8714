// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    /// <summary>A tree model shown as a table (the properties view): its rows are the children of no parent.</summary>
    public abstract partial class TreeTableModel : TreeModel
    {
        protected TreeTableModel() { UIState = new TableViewUIState(); }

        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext) { return GetChildren(null); }

        /// <summary>A table model's rows are its roots (the children of no parent).</summary>
        protected override List<TreeNodeInfo> GetShownNodes(object treeContext) { return new List<TreeNodeInfo>(GetRoots(treeContext)); }
    }
}
