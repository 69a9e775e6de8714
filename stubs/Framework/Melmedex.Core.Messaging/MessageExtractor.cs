// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.Core.Messaging
{
    /// <summary>Turns a failure into the message event that reports it.</summary>
    public static partial class MessageExtractor
    {
        public static StandardMessageEvent GetEventForException(Exception exception)
        {
            var readable = exception as UserReadableFailureException;
            return new StandardMessageEvent(readable != null ? readable.MessageType : MessageType.Error, exception.Message, exception.Source ?? string.Empty,
                readable != null ? readable.Details : exception.ToString(), null);
        }
    }
}
