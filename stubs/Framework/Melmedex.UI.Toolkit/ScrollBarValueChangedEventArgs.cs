// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A scroll bar's value changed.</summary>
    public partial class ScrollBarValueChangedEventArgs : EventArgs
    {
    }
}
