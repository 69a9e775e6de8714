/*
 * Defines an exception type with a message and an optional underlying cause.
 */
using System;

namespace Melmedex.ACT.Wcf.ClientServer.Core.Exceptions
{
    public class NoAvailablePortsException : Exception
    {
        public NoAvailablePortsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Passes the cause to the base class, which exposes it as InnerException.
        /// </summary>
        public NoAvailablePortsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
