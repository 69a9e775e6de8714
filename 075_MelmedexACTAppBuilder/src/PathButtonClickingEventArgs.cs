/*
 * Event data raised by IDEBreadCrumb when a path level is clicked, giving the level's index and
 * entity and a Cancel flag.
 */
using System;

namespace Melmedex.ACT.AppBuilder
{
    public class PathButtonClickingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
        public int Index { get; private set; }
        public IDEEntity Entity { get; private set; }

        public PathButtonClickingEventArgs(int index, IDEEntity entity)
        {
            // Starts false, so IDEBreadCrumb goes to the clicked level unless a handler sets
            // Cancel.
            Cancel = false;
            Index = index;
            Entity = entity;
        }

    }
}
