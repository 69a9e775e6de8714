// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial class StandardMessageEvent
    {
        public StandardMessageEvent(MessageType type, string name, string source, string summary)
            : this(type, summary, source, null, null)
        {
            Name = name;
        }
    }
}
