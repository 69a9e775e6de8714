using System;

namespace Melmedex.Fluent.Cortex
{
    /// <summary>
    /// Raised when an error occurs while executing a command in CortexCommunicator.
    /// </summary>
    public class CortexCommandFailedException : CortexCommException
    {
        private const string baseMessage = "Error occurred during handling WB commands in Cortex Application :";

        /// <summary>
        /// Constructs CortexCommandFailedException.
        /// </summary>
        public CortexCommandFailedException() : base(baseMessage)
        {

        }

        /// <summary>
        /// Constructs CortexCommandFailedException with a Fluent command.
        /// </summary>
        public CortexCommandFailedException(string fluentCommand) : base(baseMessage + " " + fluentCommand)
        {

        }

        /// <summary>
        /// Constructs CortexCommandFailedException with a Fluent command and inner exception.
        /// </summary>
        public CortexCommandFailedException(string fluentCommand, Exception inner) : base(baseMessage + " " + fluentCommand, inner)
        {

        }
    }

    /// <summary>
    /// Lock the WB in non-interactive mode.
    /// </summary>
    internal class ApplicationLock : IDisposable
    {
        private CortexCommunicator _communicator;

        public ApplicationLock(CortexCommunicator communicator)
        {
            _communicator = communicator;
            // A null communicator skips locking, and Dispose then does nothing.
            if (_communicator != null)
            {
                _communicator.LockApplication();
            }
        }

        public void Dispose()
        {
            if (_communicator != null)
            {
                // An application that is no longer available needs no unlock, so that case is
                // ignored; any other failure propagates and leaves the reference set.
                try
                {
                    _communicator.UnlockApplication();
                }
                catch (CortexNotAvailableException)
                {
                }
                // Clearing the reference makes a repeated Dispose a no-op, so unlock is sent at
                // most once.
                _communicator = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
