// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public enum MessageBoxType
    {
        Information,
        Question,
        Warning,
        Error,
        WARNING = Warning,
        WarningQuestion = 4,
        OK = 16,
        Cancel = 32,
        IconQuestion = 64,
        YesNo = 128,
        OKCancel = 256,
        ERROR = Error,
        Critical = 512,
        Info = Information,
        Message = Information
    }
}
