// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    /// <summary>An error message for the user.</summary>
    public partial class StandardErrorEvent : StandardMessageEvent
    {
        public StandardErrorEvent(string summary, string source, string description, object data, string details)
            : base(MessageType.Error, summary, source, description + ": " + details, data)
        {
        }
    }
}
