/*
 * An exception signalling a failed refresh, typed as a user-readable failure. Each constructor
 * passes its message and inner exception unchanged to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Melmedex.Meshing.Core.Commands
{
    [Serializable]
    public class RefreshFailedException : Melmedex.Core.Commands.UserReadableFailureException
    {
        public RefreshFailedException()
        {
        }

        public RefreshFailedException(string message) : base(message)
        {
        }

        public RefreshFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// This constructor rebuilds the exception from serialized data, as the Serializable
        /// attribute requires.
        /// </summary>
        protected RefreshFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
