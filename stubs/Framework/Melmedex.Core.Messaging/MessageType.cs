// Stand-in of the host framework (see README): kinds of user messages, written from their callers.
namespace Melmedex.Core.Messaging
{
    public enum MessageType
    {
        Info,
        Information,
        Warning,
        Error,
        Question
    }
}
