// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial class StandardMessageEvent
    {
        /// <summary>A message about a container's data, shown as the visibility says.</summary>
        public StandardMessageEvent(MessageType type, string name, string source, string summary, string details, string debugDetails, string helpId,
            MessageType visibility, DataContainerReference container, object data, bool modal)
            : this(type, name, source, summary, details, debugDetails, helpId, visibility)
        {
            Container = container;
        }

        /// <summary>The message's text (its summary).</summary>
        public string Message { get { return Summary; } }

        /// <summary>The container the message is about.</summary>
        public DataContainerReference Container { get; private set; }
    }
}
