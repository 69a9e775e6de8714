// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A list box's selection changed.</summary>
    public partial class ListBoxSelectionChangedEventArgs : EventArgs
    {
    }
}
