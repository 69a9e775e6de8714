/*
 * Event data that carries an exception raised by a script to the event's handlers.
 */
using System;

namespace Melmedex.ACT.Core.Application
{
    public class ScriptExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }

        public ScriptExceptionEventArgs(Exception exception) : base()
        {
            Exception = exception;
        }
    }
}
