// Stand-in of the host framework (see README): a message for the user, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial class StandardMessageEvent : IEvent
    {
        public StandardMessageEvent(MessageType type, string summary, string source, string details)
        {
            Type = type;
            Summary = summary;
            Source = source;
            Details = details;
        }

        public StandardMessageEvent(MessageType type, string summary, string source, string details, object context)
            : this(type, summary, source, details)
        {
            Context = context;
        }

        public MessageType Type { get; }
        public object Context { get; }
        public string Summary { get; }
        public string Source { get; }
        public string Details { get; }

        public override string ToString()
        {
            return Type + " (" + Source + "): " + Summary + " " + Details;
        }
    }
}
