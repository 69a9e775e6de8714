// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public partial class GridViewTextCell
    {
        /// <summary>The cell is being edited (the user types its new text).</summary>
        public bool IsEditing { get; private set; }

        public void BeginEdit() { if (!ReadOnly) IsEditing = true; }
    }

    public partial class GridViewRow
    {
        /// <summary>The group rows a row belongs to.</summary>
        public RowGroups AssociatedGroups { get { return line.Groups; } }

        public partial class RowGroups
        {
            public GroupRow MemberOf { get; set; }
        }

        public partial class GroupRow
        {
            public bool IsExpanded { get; set; } = true;
            public GridViewRow Parent { get; set; }
        }
    }

    public partial class GridView
    {
        public partial class GridViewLine
        {
            internal GridViewRow.RowGroups Groups { get; } = new GridViewRow.RowGroups();
        }

        /// <summary>The cells, by row, then column.</summary>
        public partial class GridViewCells : IEnumerable<GridViewCell>
        {
            public IEnumerator<GridViewCell> GetEnumerator() { return All.GetEnumerator(); }

            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }
    }
}
