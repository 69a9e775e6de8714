// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public abstract partial class TreeTableModel
    {
        /// <summary>The node whose children Nodes lists (null: the top nodes); the tree sets it to a node it expands.</summary>
        public TreeNodeInfo Parent { get; set; }

        /// <summary>The children of Parent (the top nodes of the tree where it is null).</summary>
        public virtual IEnumerable<TreeNodeInfo> Nodes { get { return GetChildren(Parent); } }

        /// <summary>The tool tips of the columns after the tree column.</summary>
        public virtual List<string> ColumnToolTips { get { return new List<string>(); } }

        /// <summary>Brings a node's text and cells up to date with the data its tag names.</summary>
        public virtual void UpdateNode(ref TreeNodeInfo node) { }
    }
}
