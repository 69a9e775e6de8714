/*
 * Event arguments that carry the single Evaluation watch that changed.
 */
using System;

namespace Melmedex.ACT.Debugger
{
    public class WatchChangedEventArgs : EventArgs
    {
        public WatchChangedEventArgs(Evaluation watch)
        {
            Watch = watch;
        }

        public Evaluation Watch { get; set; }
    }
}
