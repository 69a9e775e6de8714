/*
 * Event payloads: empty args for task start and end, and progress args carrying a message, a
 * percentage and a cancel flag.
 */
using System;

namespace Melmedex.ACT.Core.Workflow
{
    public class TaskEventArgs : EventArgs 
    {
    }

    public class ProgressTaskEventArgs : EventArgs
    {
        public string Message { get; set; }
        public int Pct { get; set; }
        public bool Canceled { get; set; }
    }

}
