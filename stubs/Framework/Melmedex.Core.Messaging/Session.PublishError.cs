// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Messaging
{
    public static partial class Session
    {
        /// <summary>Publishes an error message (name: the message's key, for the messages view).</summary>
        public static void PublishError(IFullContext context, string name, string source, string summary, string details, object extra)
        {
            PublishMessage(context, MessageType.Error, name, source, summary, details);
        }

        public static void PublishError(IFullContext context, string name, string source, string summary, string details)
        {
            PublishMessage(context, MessageType.Error, name, source, summary, details);
        }
    }
}
