// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>Message kinds as numbers, for messages that cross to another process.</summary>
    public static partial class MessageType
    {
        public const int MTWarning = (int)Melmedex.Core.Messaging.MessageType.MTWarning;
    }
}
