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
        OK = 16,
        Cancel = 32,
        IconQuestion = 64,
        YesNo = 128,
        OKCancel = 256,
        Info = Information,
        Message = Information
    }
}
