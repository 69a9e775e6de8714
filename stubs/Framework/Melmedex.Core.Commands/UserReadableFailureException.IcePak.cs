// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        /// <summary>How the message is shown (error, warning, ...).</summary>
        public MessageType MessageType { get; private set; }

        public UserReadableFailureException SetMessageType(MessageType type)
        {
            MessageType = type;
            return this;
        }

        /// <summary>Shows the message as the given type whatever the framework's default.</summary>
        public void OverrideVisibility(MessageType type)
        {
            MessageType = type;
        }
    }
}
