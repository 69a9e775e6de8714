// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial class StandardMessageEvent
    {
        public StandardMessageEvent(MessageType type, string name, string source, string summary, string details, string debugDetails, string helpId)
            : this(type, summary, source, details, debugDetails)
        {
            Name = name;
            HelpId = helpId;
            Visibility = type;
        }

        public StandardMessageEvent(MessageType type, string name, string source, string summary, string details, string debugDetails, string helpId, MessageType visibility)
            : this(type, name, source, summary, details, debugDetails, helpId)
        {
            Visibility = visibility;
        }

        public string Name { get; private set; }
        public string HelpId { get; private set; }
        public MessageType Visibility { get; private set; }
    }
}
