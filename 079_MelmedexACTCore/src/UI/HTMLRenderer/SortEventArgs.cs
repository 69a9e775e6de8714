/*
 * Event argument types carrying indexes: a dropped tree node's id, and the index sequences for
 * sort start, change and receive. Each keeps its constructor values in properties with private
 * setters. The sequences are stored by reference, not copied, so later changes to a passed list
 * show through.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class TreeNodeDroppedEventArgs : EventArgs
    {
        public String NodeId { get; private set; }

        public TreeNodeDroppedEventArgs(String nodeId)
        {
            NodeId = nodeId;
        }
    }

    public class SortStartEventArgs : EventArgs
    {
        public SortStartEventArgs(IEnumerable<int> index)
        {
            Index = index;
        }

        public IEnumerable<int> Index { get; private set; }
    }

    public class SortChangeEventArgs : EventArgs
    {
        public SortChangeEventArgs(IEnumerable<int> oldIndex, IEnumerable<int> newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        public IEnumerable<int> OldIndex { get; private set; }

        public IEnumerable<int> NewIndex { get; private set; }

    }

    public class SortReceiveEventArgs : EventArgs
    {
        /// <summary>
        /// previousIndex and nextIndex are exposed as PrevIndex and NextIndex.
        /// </summary>
        public SortReceiveEventArgs(IEnumerable<int> previousIndex, IEnumerable<int> nextIndex)
        {
            PrevIndex = previousIndex;
            NextIndex = nextIndex;
        }

        public IEnumerable<int> PrevIndex { get; private set; }

        public IEnumerable<int> NextIndex { get; private set; }

    }
}
