// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    public partial class ListViewSelectedIndexChangedEventArgs : EventArgs
    {
    }

    public partial class LabelEditEventArgs : EventArgs
    {
        public LabelEditEventArgs(int itemIndex, string label)
        {
            ItemIndex = itemIndex;
            Label = label;
        }

        public int ItemIndex { get; private set; }
        public string Label { get; private set; }
    }

    public partial class ListViewItemCollection : List<ListViewItem>
    {
        public ListViewItem Add(string text)
        {
            var item = new ListViewItem(text);
            Add(item);
            return item;
        }
    }

    public partial class ListViewItem
    {
        public partial class ListViewSubItemCollection
        {
            public ListViewSubItem Add() { return Add(""); }
        }
    }

    public partial class ListViewItem
    {
        public Image Image { get; set; }

        public bool Selected { get { return IsSelected; } set { IsSelected = value; } }

        /// <summary>Whether the user is typing the item's label.</summary>
        internal bool IsEditing { get; set; }

        /// <summary>Starts editing the item's label: the user types the label (ListView.EditLabel ends it).</summary>
        public void BeginEdit() { IsEditing = true; }
    }

    /// <summary>A user selects a row by its text, opens it with a double click, and shows its context menu with the
    /// right button.</summary>
    public partial class ListView
    {
        public partial class SelectedListViewItemCollection : List<ListViewItem>
        {
            public SelectedListViewItemCollection(IEnumerable<ListViewItem> items) : base(items) { }
        }

        public bool AreLabelsEditable { get; set; }
        public bool ContextMenuEventsEnabled { get; set; }

        public List<int> SelectedIndices { get { return Enumerable.Range(0, Items.Count).Where(i => Items[i].IsSelected).ToList(); } }

        public event ListViewSelectedIndexChangedEventDelegate SelectedIndexChanged;
        public event MouseEventDelegate MouseUp;
        public event LabelEditEventDelegate AfterLabelEdit;

        /// <summary>The row whose label is being edited; -1 for none.</summary>
        public int EditingIndex { get { return Items.FindIndex(i => i.IsEditing); } }

        /// <summary>A user selects the row that shows the text, and opens it where the text ends in " (open)", right-clicks it
        /// where it ends in " (menu)".</summary>
        public override bool SelectText(string text)
        {
            if (!Visible) return false;
            bool open = text.EndsWith(" (open)"), menu = text.EndsWith(" (menu)");
            if (open || menu) text = text.Substring(0, text.Length - " (open)".Length);
            int index = Items.FindIndex(i => i.Text == text);
            if (index < 0) return false;
            Select(index);
            SelectedIndexChanged?.Invoke(this, new ListViewSelectedIndexChangedEventArgs());
            if (open) PerformDoubleClick();
            if (menu) MouseUp?.Invoke(this, new MouseEventArgs(MouseButton.Right));
            return true;
        }

        /// <summary>A user ends editing a row's label.</summary>
        public void EditLabel(int index, string label)
        {
            foreach (ListViewItem item in Items) item.IsEditing = false;
            AfterLabelEdit?.Invoke(this, new LabelEditEventArgs(index, label));
        }

        /// <summary>A user releases the right mouse button over the list.</summary>
        public void RightClick() { MouseUp?.Invoke(this, new MouseEventArgs(MouseButton.Right)); }
    }
}
