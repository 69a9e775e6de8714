// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ErrorHelper
    {
        /// <summary>An error message with the id and source the message view shows.</summary>
        public static void PublishErrorMessage(string message, string id, string source)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, message, source, id, null));
        }

        public static void PublishExceptionMessage(string message, Exception exception)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, message, "Addin", exception.ToString(), null));
        }
    }
}
