/*
 * Abort exception that passes "Command was aborted. " plus the command text to the base as its
 * message, so ErrorMessage ends up carrying both prefixes.
 */
using System;

namespace Melmedex.Fluent.Cortex
{
    /// <summary>
    /// Exception on Cortex command aborted .
    /// </summary>
    public class CortexCommandAbortedException : CortexCommException
    {
        private static new readonly string baseMessage = "Command was aborted. ";

        public CortexCommandAbortedException() : base(CortexCommandAbortedException.baseMessage)
        {
        }

        /// <summary>
        /// For example, "solve" gives Message "Command was aborted. solve" and ErrorMessage "Error
        /// Occured during handling message in WorkBench: Command was aborted. solve".
        /// </summary>
        public CortexCommandAbortedException(string fluentCommand) : base(CortexCommandAbortedException.baseMessage + fluentCommand)
        {
        }

        public CortexCommandAbortedException(string fluentCommand, Exception inner) :
            base(CortexCommandAbortedException.baseMessage + fluentCommand, inner)
        {
        }
    }
}
