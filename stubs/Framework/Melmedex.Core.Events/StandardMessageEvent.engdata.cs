// Stand-in of the host framework (see README): a message without data, as the EngineeringData callers publish it.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial class StandardMessageEvent
    {
        public StandardMessageEvent(MessageType type, string summary, string source, string details)
            : this(type, summary, source, details, null)
        {
        }
    }
}
