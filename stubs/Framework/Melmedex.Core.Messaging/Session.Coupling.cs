// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Messaging
{
    public static partial class Session
    {
        /// <summary>A message with a help id, shown with its own severity; published in the given context.</summary>
        public static void PublishMessage(IFullContext context, MessageType type, string name, string source, string summary,
            string details, string helpId, MessageType displayType, IFullContext publishingContext)
        {
            PublishMessage(publishingContext ?? context, displayType, name, source, summary, details);
        }
    }
}
