// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Abort,
        Retry,
        Ignore,
        Create = OK,
        Ok = OK,
        CANCEL = Cancel, YES = Yes
    }
}
