/*
 * Immutable event data with an activate flag and a rectangle (X, Y, Width, Height), each set once
 * by the constructor and read-only afterwards.
 */
using System;

namespace Melmedex.ACT.Core
{
    public class ActivateEventArgs : EventArgs
    {
        public Boolean Activate { get; private set; }
        public Int32 X { get; private set; }
        public Int32 Y { get; private set; }
        public Int32 Width { get; private set; }
        public Int32 Height { get; private set; }

        public ActivateEventArgs(Boolean activate, Int32 x, Int32 y, Int32 w, Int32 h)
        {
            Activate = activate;
            X = x;
            Y = y;
            Width = w;
            Height = h;
        }
    }
}
