// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.Core.Messaging
{
    /// <summary>Publishes the messages of a command for the user.</summary>
    public static partial class Session
    {
        public static void PublishMessage(IFullContext context, MessageType type, string name, string source, string summary, string details)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(type, summary, source, details, null));
        }
    }
}
