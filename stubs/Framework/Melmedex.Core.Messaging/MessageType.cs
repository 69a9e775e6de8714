// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Messaging
{
    public enum MessageType
    {
        Information,
        Hidden,
        Warning,
        Error,
        Info,
        Empty,
        Debug,
        MTWarning,
        ProgressError,
        Message,
        Userfacing,
        AESMUserReadableInformation,
        ErrorMsg,
        ExceptionMessage,
        Question,
        Failure,
        Critical,
        NoChange,
        // Spellings part 017 uses.
        Problem,
        Text,
        WorkflowCancel,
        Stop,
        Fail = Failure
    }
}
