// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The button a message box selects first.</summary>
    public enum MessageBoxDefaultButton
    {
        Button1,
        Button2,
        Button3,
        BUTTON1 = Button1, BUTTON2 = Button2
    }
}
