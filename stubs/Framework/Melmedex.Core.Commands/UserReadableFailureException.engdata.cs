// Stand-in of the host framework (see README): more of the user-readable failure, written from the
// EngineeringData callers.
using System;
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        public MessageType MessageType { get; private set; } = MessageType.Error;

        public UserReadableFailureException SetMessageType(MessageType messageType)
        {
            MessageType = messageType;
            return this;
        }
    }
}
