// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's outline).
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public partial class TreeViewUIState
    {
        /// <summary>The nodes focused after the model is rebuilt, and their paths (-1: found by the node itself).</summary>
        public List<TreeNodeInfo> FocusedNodes { get; private set; } = new List<TreeNodeInfo>();
        public List<int> FocusedNodePaths { get; private set; } = new List<int>();

        /// <summary>Puts the view's saved state back on it (the stand-in's views keep none of their own).</summary>
        public void RestoreUIStatus(View view, object state) { }

        public void SetFocusedNode(List<TreeNodeInfo> nodes, List<int> paths)
        {
            FocusedNodes = new List<TreeNodeInfo>(nodes);
            FocusedNodePaths = new List<int>(paths);
        }

        /// <summary>A node the user has not collapsed is expanded.</summary>
        public NodeCollapsedState GetNodeCollapsedState(object node)
        {
            NodeCollapsedState state;
            return collapsed.TryGetValue(node, out state) ? state : NodeCollapsedState.Expanded;
        }
    }
}
