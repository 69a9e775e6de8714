// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ErrorHelper
    {
        /// <summary>An information message with the id and source the message view shows.</summary>
        public static void PublishInfoMessage(string message, string id, string source)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Information, message, source, id, null));
        }

        public static void PublishWarningMessage(string message, string id, string source)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Warning, message, source, id, null));
        }
    }
}
