// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A tab control's selected tab changed.</summary>
    public partial class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(int selectedIndex) { SelectedIndex = selectedIndex; }

        public int SelectedIndex { get; private set; }
    }
}
