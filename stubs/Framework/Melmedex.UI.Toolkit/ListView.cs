// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    public partial class ListViewColumnHeader
    {
        public ListViewColumnHeader(string text) { Text = text; }

        public string Text { get; set; }
        public int Width { get; set; }
    }

    public partial class ListViewColumnHeaderCollection : List<ListViewColumnHeader>
    {
        public ListViewColumnHeader Add(string text)
        {
            ListViewColumnHeader header = new ListViewColumnHeader(text);
            Add(header);
            return header;
        }
    }

    public partial class ListViewSubItem
    {
        public ListViewSubItem(string text) { Text = text; }

        public string Text { get; set; }
    }

    public partial class ListViewSubItemCollection : List<ListViewSubItem>
    {
        public ListViewSubItem Add() { return Add(""); }

        public ListViewSubItem Add(string text)
        {
            ListViewSubItem item = new ListViewSubItem(text);
            Add(item);
            return item;
        }
    }

    /// <summary>A row of a list view: its text (the first column), the texts of the other columns, an image and a tag.</summary>
    public partial class ListViewItem
    {
        public ListViewItem() : this("") { }

        public ListViewItem(string text)
        {
            SubItems = new ListViewSubItemCollection();
            SubItems.Add(text);
        }

        public string Text { get { return SubItems[0].Text; } set { SubItems[0].Text = value; } }
        public ListViewSubItemCollection SubItems { get; private set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
        public bool Selected { get; set; }

        /// <summary>The list the item is in.</summary>
        internal ListView Owner { get; set; }

        /// <summary>Starts editing the item's label: the user types the label (ListView.EditLabel ends it).</summary>
        public void BeginEdit() { if (Owner != null) Owner.EditingIndex = Owner.Items.IndexOf(this); }
    }

    public partial class ListViewItemCollection : List<ListViewItem>
    {
        private readonly ListView owner;

        public ListViewItemCollection(ListView owner) { this.owner = owner; }

        public ListViewItem Add(string text)
        {
            ListViewItem item = new ListViewItem(text);
            Add(item);
            return item;
        }

        public new void Add(ListViewItem item)
        {
            item.Owner = owner;
            base.Add(item);
        }
    }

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

    /// <summary>A list of rows with columns. A user selects a row by its text, opens it with a double click, and
    /// shows its context menu with the right button.</summary>
    public partial class ListView : Control
    {
        public partial class SelectedListViewItemCollection : List<ListViewItem>
        {
            public SelectedListViewItemCollection(IEnumerable<ListViewItem> items) : base(items) { }
        }

        public ListView()
        {
            Columns = new ListViewColumnHeaderCollection();
            Items = new ListViewItemCollection(this);
        }

        public ListViewColumnHeaderCollection Columns { get; private set; }
        public ListViewItemCollection Items { get; private set; }
        public bool IsHeaderClickable { get; set; }
        public bool IsMultiSelectable { get; set; }
        public bool AreLabelsEditable { get; set; }
        public bool ContextMenuEventsEnabled { get; set; }

        public SelectedListViewItemCollection SelectedItems { get { return new SelectedListViewItemCollection(Items.Where(i => i.Selected)); } }

        public List<int> SelectedIndices { get { return Enumerable.Range(0, Items.Count).Where(i => Items[i].Selected).ToList(); } }

        public event ListViewSelectedIndexChangedEventDelegate SelectedIndexChanged;
        public event MouseEventDelegate MouseUp;
        public event LabelEditEventDelegate AfterLabelEdit;

        /// <summary>A user selects the rows of these indices only.</summary>
        public void Select(params int[] indices)
        {
            for (int i = 0; i < Items.Count; i++) Items[i].Selected = indices.Contains(i);
            SelectedIndexChanged?.Invoke(this, new ListViewSelectedIndexChangedEventArgs());
        }

        /// <summary>A user selects the row that shows the text, and opens it where the text ends in " (open)".</summary>
        private bool SelectRow(string text)
        {
            if (!Visible) return false;
            bool open = text.EndsWith(" (open)");
            if (open) text = text.Substring(0, text.Length - " (open)".Length);
            int index = Items.FindIndex(i => i.Text == text);
            if (index < 0) return false;
            Select(index);
            if (open) PerformDoubleClick();
            return true;
        }

        /// <summary>The row whose label is being edited; -1 for none.</summary>
        public int EditingIndex { get; internal set; } = -1;

        /// <summary>A user types the label of the row being edited (or, where none is, selects the row of that text).</summary>
        public override bool SelectText(string text) { return SelectRow(text); }

        /// <summary>A user ends editing a row's label.</summary>
        public void EditLabel(int index, string label)
        {
            EditingIndex = -1;
            AfterLabelEdit?.Invoke(this, new LabelEditEventArgs(index, label));
        }

        /// <summary>A user releases the right mouse button over the list.</summary>
        public void RightClick() { MouseUp?.Invoke(this, new MouseEventArgs(MouseButton.Right)); }
    }

    public enum MouseButton
    {
        None,
        Left,
        Right,
        Middle
    }

    public partial class MouseEventArgs
    {
        public MouseEventArgs() { }

        public MouseEventArgs(MouseButton button) { Button = button; }

        public MouseButton Button { get; private set; }
    }
}
