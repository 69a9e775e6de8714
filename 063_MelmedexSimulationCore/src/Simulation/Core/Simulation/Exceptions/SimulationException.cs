/*
 * Defines two exception types, each with the three usual constructors: no arguments, a message,
 * and a message with an inner exception. ExternalDataEmptyException is visible only inside the
 * assembly, while ExternalDataTransferException is public, so callers outside the assembly can
 * catch it.
 */
using System;

#pragma warning disable S3925
//Ignores the serialization function to be implemented.

namespace Melmedex.Simulation.Core.Exceptions
{
    internal class ExternalDataEmptyException : Exception
    {
        public ExternalDataEmptyException()
        {
        }

        public ExternalDataEmptyException(string message) : base(message)
        {
        }

        public ExternalDataEmptyException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    public class ExternalDataTransferException : Exception
    {
        public ExternalDataTransferException()
        {
        }

        public ExternalDataTransferException(string message) : base(message)
        {
        }

        public ExternalDataTransferException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
