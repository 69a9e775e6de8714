// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>A list of rows with columns: each item's text is its first column, its sub-items the others. The
    /// stand-in draws nothing.</summary>
    public partial class ListView : Control
    {
        public ListViewItemCollection Items { get; } = new ListViewItemCollection();

        public ListViewColumnHeaderCollection Columns { get; } = new ListViewColumnHeaderCollection();

        public bool IsMultiSelectable { get; set; }
        public bool AreColumnsReorderable { get; set; }
        public bool IsHeaderClickable { get; set; }
        public SortOrder Sorting { get; set; }

        public SelectedListViewItemCollection SelectedItems { get { return new SelectedListViewItemCollection(Items.Where(i => i.IsSelected)); } }

        public event MouseEventDelegate MouseDown;
        public event EventDelegate SelectionChanged;

        /// <summary>Selects the item at the index (and, unless the list takes several, no other).</summary>
        public void Select(int index)
        {
            if (!IsMultiSelectable) foreach (ListViewItem item in Items) item.IsSelected = false;
            Items[index].IsSelected = true;
            SelectionChanged?.Invoke(this, new EventArgs());
        }

        public void PerformMouseDown(MouseEventArgs args) { MouseDown?.Invoke(this, args); }

        public partial class ListViewColumnHeaderCollection : List<ListViewColumnHeader>
        {
            public ListViewColumnHeader Add(string text)
            {
                var header = new ListViewColumnHeader { Text = text };
                Add(header);
                return header;
            }
        }
    }

    /// <summary>A column of a list view.</summary>
    public partial class ListViewColumnHeader
    {
        public string Text { get; set; }
        public int Width { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
    }

    /// <summary>A row of a list view.</summary>
    public partial class ListViewItem
    {
        public ListViewItem() : this("") { }

        public ListViewItem(string text)
        {
            SubItems = new ListViewSubItemCollection();
            SubItems.Add(text);
        }

        /// <summary>The row's cells; the first is the item's own text.</summary>
        public ListViewSubItemCollection SubItems { get; private set; }

        public string Text { get { return SubItems[0].Text; } set { SubItems[0].Text = value; } }
        public object Tag { get; set; }
        public bool IsSelected { get; set; }
        public Font Font { get; set; } = new Font("Default", 9);

        public partial class ListViewSubItemCollection : List<ListViewSubItem>
        {
            public ListViewSubItem Add(string text)
            {
                var sub = new ListViewSubItem { Text = text };
                Add(sub);
                return sub;
            }
        }
    }

    public partial class ListViewSubItem
    {
        public string Text { get; set; }
    }
}
