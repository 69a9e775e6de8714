/*
 * Event arguments that carry the StackFrame a change refers to.
 */
using System;

namespace Melmedex.ACT.Debugger
{
    public class StackFrameChangedEventArgs : EventArgs
    {
        public StackFrameChangedEventArgs(StackFrame stackFrame)
        {
            StackFrame = stackFrame;
        }

        public StackFrame StackFrame { get; set; }
    }
}
