// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class CheckedListBoxItemCheckedEventArgs : EventArgs
    {
        public CheckedListBoxItemCheckedEventArgs(int index, bool isChecked) { Index = index; IsChecked = isChecked; }

        public int Index { get; private set; }
        public bool IsChecked { get; private set; }
    }
}
