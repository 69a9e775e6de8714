using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Arguments of a tree node selected or deleted, with the node selected before.
    /// </summary>
    public class TreeItemSelectedEventArgs : EventArgs
    {
        public ITreeNode Node { get; set; }

        public ITreeNode OldSelectedNode { get; set; }
    }
}
