using System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Raised by an extension's script to tell the user a message, without an error trace.
    /// </summary>
    [Serializable]
    public class UserErrorMessageException : Exception
    {
        public UserErrorMessageException(string message)
            : base(message)
        {
        }

        protected UserErrorMessageException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
