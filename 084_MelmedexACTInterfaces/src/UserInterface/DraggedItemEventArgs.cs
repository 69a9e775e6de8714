using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Arguments of a tree node dragged onto another node.
    /// </summary>
    public class DraggedItemEventArgs : EventArgs
    {
        public DraggedItemEventArgs(ITreeNode dragNode, ITreeNode dropNode, DropPosition dropPosition)
        {
            DragNode = dragNode;
            DropNode = dropNode;
            DropPosition = dropPosition;
            DefaultDrag = true;
        }

        public ITreeNode DragNode { get; }

        public ITreeNode DropNode { get; }

        public DropPosition DropPosition { get; }

        /// <summary>
        /// True while the tree moves the dragged node itself once the handlers have run.
        /// </summary>
        public bool DefaultDrag { get; private set; }

        /// <summary>
        /// Called by a handler that moves the node itself.
        /// </summary>
        public void DisableDefaultDragBehavior()
        {
            DefaultDrag = false;
        }
    }
}
