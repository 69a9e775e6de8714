// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        AbortRetryIgnore,
        Cancel = 100,
        ByDefault = 4,
        Ok = OK,
        OkCancel = OKCancel
    }
}
