// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A list of text items, one or more selected. The stand-in draws nothing.</summary>
    public partial class ListBox : Control
    {
        public ListBox() { Items = new ListBoxItemCollection(this); }

        public ListBoxItemCollection Items { get; private set; }

        public bool IsMultiSelectable { get; set; }

        /// <summary>The selected items, in list order.</summary>
        public IList<ListBoxItem> SelectedItems { get { return Items.Where(i => i.IsSelected).ToList(); } }

        public IList<int> SelectedIndices { get { return Enumerable.Range(0, Items.Count).Where(i => Items[i].IsSelected).ToList(); } }

        public event ListBoxSelectionChangedEventDelegate SelectionChanged;
        public event MouseEventDelegate MouseDown;

        /// <summary>Selects these items (only the first where the list takes one) and no others.</summary>
        public void SelectIndices(IEnumerable<int> indices)
        {
            var wanted = new HashSet<int>(IsMultiSelectable ? indices : indices.Take(1));
            for (int i = 0; i < Items.Count; i++) Items[i].IsSelected = wanted.Contains(i);
            SelectionChanged?.Invoke(this, new ListBoxSelectionChangedEventArgs());
        }

        public void PerformMouseDown(MouseEventArgs args) { MouseDown?.Invoke(this, args); }

        public partial class ListBoxItemCollection : List<ListBoxItem>
        {
            private readonly ListBox owner;

            public ListBoxItemCollection(ListBox owner) { this.owner = owner; }

            public void Add(string text) { Add(new ListBoxItem(text)); }

            public bool Contains(string text) { return this.Any(i => i.Text == text); }

            public int IndexOf(string text) { return FindIndex(i => i.Text == text); }

            public void AddRange(IEnumerable<string> texts) { foreach (string t in texts) Add(t); }
        }
    }

    /// <summary>An item of a list box.</summary>
    public partial class ListBoxItem
    {
        public ListBoxItem() { Text = ""; }

        public ListBoxItem(string text) { Text = text; }

        public string Text { get; set; }
        public object Tag { get; set; }
        public bool IsSelected { get; set; }

        public override string ToString() { return Text; }
    }

    public delegate void ListBoxSelectionChangedEventDelegate(object sender, ListBoxSelectionChangedEventArgs args);
}
