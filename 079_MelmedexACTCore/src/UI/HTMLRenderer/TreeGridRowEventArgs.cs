/*
 * Event data carrying the tree grid row that an event refers to. The row can be replaced after
 * construction.
 */
using System;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class TreeGridRowEventArgs : EventArgs
    {
        public TreeGridRowEventArgs(ITreeGridRow row)
        {
            Row = row;
        }

        public ITreeGridRow Row
        {
            get;
            set;
        }
    }
}
