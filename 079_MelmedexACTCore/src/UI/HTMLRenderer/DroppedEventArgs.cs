using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Arguments of a drop on a component: the data dragged, where it was dropped in the
    /// component and on the page, and the tag the page sent with it.
    /// </summary>
    public class DroppedEventArgs : EventArgs
    {
        public DroppedEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int AbsoluteX { get; set; }

        public int AbsoluteY { get; set; }

        public object Tag { get; set; }
    }
}
