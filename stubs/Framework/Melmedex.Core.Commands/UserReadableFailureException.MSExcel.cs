// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        /// <summary>Up to which level of message the failure is shown.</summary>
        public MessageType Visibility { get; private set; } = MessageType.Error;

        /// <summary>More about the failure, for the detailed log.</summary>
        public string Details { get; private set; }

        public UserReadableFailureException SetDetails(string details) { Details = details; return this; }

        public UserReadableFailureException OverrideVisibility(MessageType visibility) { Visibility = visibility; return this; }

    }
}
