/*
 * Event data naming the task that a mouse event concerns.
 */
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class TaskMouseEventArgs : EventArgs
    {
        public string TaskName { get; set; }
    }
}
