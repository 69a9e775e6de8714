// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    /// <summary>An error or warning for the user that comes with the exception behind it (the start prints it).</summary>
    public partial class StandardExceptionEvent : StandardMessageEvent
    {
        public StandardExceptionEvent(MessageType type, Exception exception, string message)
            : base(type, message, exception.GetType().Name, exception.Message, exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
