// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.UI.Views
{
    public partial class TableCellInfo
    {
        protected TableCellInfo() { }

        /// <summary>A cell whose value is edited as the spec says (options, text, a reference).</summary>
        public TableCellInfo(DataSpec spec, object value) : this(value, false) { Spec = spec; }

        public TableCellInfo(DataSpec spec, object value, bool isReadOnly) : this(value, isReadOnly) { Spec = spec; }

        public DataSpec Spec { get; set; }
        public object Tag { get; set; }
        public Color BackColor { get; set; }
        public string ToolTipText { get; set; }
        /// <summary>The cell takes edits while the project is busy.</summary>
        public bool CanEditDuringBusy { get; set; }
    }

    /// <summary>A tree node is the cell of the tree column.</summary>
    public partial class TreeNodeInfo : TableCellInfo
    {
        public bool IsExpanded { get; set; }
        public string StateImage { get; set; }
    }

    /// <summary>What a clipboard operation may do with a tree's selection.</summary>
    public enum ClipboardOption
    {
        None,
        Copy,
        Paste,
        CopyColumn2,
        LimitedProperties
    }

    public partial class TreeModelClipboardOperationArgs
    {
        public ClipboardOption AllowedOperation { get; set; }
    }

    public partial class TableView
    {
        public static readonly Color ReadWriteCellColor = new Color(255, 255, 255);
        public static readonly Color ReadOnlyCellColor = new Color(240, 240, 240);
        public static readonly Color GroupColor = new Color(225, 225, 225);
        public static readonly Color OutOfDateColor = new Color(255, 255, 200);
        public static readonly Color UnderdefinedColor = new Color(255, 255, 150);
    }
}
