// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial class StandardMessageEvent
    {
        /// <summary>A message with an identifying name, its source, a summary and details.</summary>
        public StandardMessageEvent(MessageType type, string name, string source, string summary, string details, object data)
            : this(type, summary, source, details, data)
        {
            Name = name;
        }
    }
}
