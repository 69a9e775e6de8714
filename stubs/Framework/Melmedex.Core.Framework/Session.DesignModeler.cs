// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Framework
{
    public partial class Session
    {
        /// <summary>Publishes a message for the user.</summary>
        public static void PublishMessage(object context, MessageType type, string name, string source, string summary, string details)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(type, name, source, summary, details, null));
        }
    }
}
