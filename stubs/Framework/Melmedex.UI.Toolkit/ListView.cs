// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A list of rows under titled columns; the stand-in keeps the columns.</summary>
    public partial class ListView : Control
    {
        public ListViewColumnHeaderCollection Columns { get; } = new ListViewColumnHeaderCollection();
    }

    public partial class ListViewColumnHeaderCollection : List<ListViewColumnHeader>
    {
        /// <summary>Adds a column with the title and returns it.</summary>
        public ListViewColumnHeader Add(string text)
        {
            ListViewColumnHeader column = new ListViewColumnHeader { Text = text };
            Add(column);
            return column;
        }
    }

    public partial class ListViewColumnHeader
    {
        public string Text { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
        public int Width { get; set; }
    }
}
