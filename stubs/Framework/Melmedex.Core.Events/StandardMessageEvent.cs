// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    /// <summary>A message for the user (the start prints it).</summary>
    public partial class StandardMessageEvent : StandardEvent
    {
        public StandardMessageEvent(MessageType type, string summary, string source, string details, object data)
        {
            Type = type;
            Summary = summary;
            Source = source;
            Details = details;
            Data = data;
        }

        public MessageType Type { get; private set; }
        public string Summary { get; private set; }
        public string Source { get; private set; }
        public string Details { get; private set; }
        public object Data { get; private set; }

        public override string ToString() { return Type + " [" + Source + "] " + Summary + ": " + Details; }
    }
}
