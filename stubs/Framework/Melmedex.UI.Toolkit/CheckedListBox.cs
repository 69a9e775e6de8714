// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A list of items, each with a check box. The stand-in draws nothing.</summary>
    public partial class CheckedListBox : Control
    {
        private readonly HashSet<int> checkedIndices = new HashSet<int>();

        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();

        public int[] CheckedIndices { get { return checkedIndices.OrderBy(i => i).ToArray(); } }

        public event CheckedListBoxItemCheckedEventDelegate ItemChecked;

        public void SetItemChecked(int index, bool isChecked)
        {
            if (isChecked) checkedIndices.Add(index); else checkedIndices.Remove(index);
            ItemChecked?.Invoke(this, new CheckedListBoxItemCheckedEventArgs(index, isChecked));
        }
    }

    public partial class CheckedListBoxItemCollection : List<ListBoxItem>
    {
        public void Add(string text) { Add(new ListBoxItem(text)); }
    }

    public delegate void CheckedListBoxItemCheckedEventDelegate(object sender, CheckedListBoxItemCheckedEventArgs args);
}
