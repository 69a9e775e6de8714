// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI.Views
{
    public partial class TableCellInfo
    {
        /// <summary>A cell spanning rows and columns of the table.</summary>
        public TableCellInfo(object value, bool isReadOnly, int rowSpan, int columnSpan) : this(value, isReadOnly)
        {
            RowSpan = rowSpan;
            ColSpan = columnSpan;
        }

        public int RowSpan { get; set; }

        public int ColSpan { get; set; }

        public bool ReadOnly { get { return IsReadOnly; } set { IsReadOnly = value; } }

        public string ButtonToolTip { get; set; }

        /// <summary>The text the cell shows (its value's text when not set).</summary>
        public string DisplayText { get; set; }

        /// <summary>The text an edit of the cell starts with.</summary>
        public string EditText { get; set; }

        public Image Image { get; set; }

        /// <summary>Names of the small images drawn over the cell.</summary>
        public string[] Marks { get; set; }

        public bool ShowEditButton { get; set; }

        public Image ButtonImage { get; set; }

        public bool WordWrap { get; set; }

        public bool FontStrikeOut { get; set; }
    }

    public partial class TableView
    {
        /// <summary>The colour of the column headers.</summary>
        public static readonly Melmedex.Utilities.Color ColumnLabelColor = new Melmedex.Utilities.Color(225, 225, 225);
    }

    public partial class TreeNodeInfo
    {
        public TreeNodeInfo(object tag) : this(tag, (string)null) { }

        public TreeNodeInfo(DataSpec spec, object tag, string iconName) : this(tag, iconName) { Spec = spec; }

        public TreeNodeInfo(DataSpec spec, object tag, string iconName, object value) : this(spec, tag, iconName) { Value = value; }

        public TreeNodeInfo(DataSpec spec, object tag, string iconName, string text, string toolTip) : this(spec, tag, iconName)
        {
            DisplayText = text;
            ToolTipText = toolTip;
        }

        public string IconName { get { return ImageName; } set { ImageName = value; } }

        /// <summary>The image drawn before the node's text.</summary>
        public string NodeImage { get; set; }

        /// <summary>The node's children when the model gives them with the node (null: asked from the model).</summary>
        public IEnumerable<TreeNodeInfo> Children { get; set; }

        /// <summary>The texts the node's values are shown as.</summary>
        public Melmedex.Utilities.StringLookup Lookup { get; set; }
    }
}

namespace Melmedex.UI.Views
{
    /// <summary>A node's cells are a sequence (031 hands them so); the models that build them as a list add to
    /// it (058).</summary>
    public static class TreeNodeCells
    {
        public static void Add(this IEnumerable<TableCellInfo> cells, TableCellInfo cell)
        {
            ((ICollection<TableCellInfo>)cells).Add(cell);
        }
    }
}
