// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI.Views
{
    /// <summary>A cell of a tree table is a node of it: its value, the object it stands for (Tag) and its look.</summary>
    public partial class TableCellInfo : TreeNodeInfo
    {
        /// <summary>A cell whose value is edited through the spec (the choices of an option spec).</summary>
        public TableCellInfo(DataSpec spec, object value) : this(spec, value, false) { }

        public TableCellInfo(DataSpec spec, object value, bool isReadOnly) : this(value, isReadOnly)
        {
            Spec = spec;
        }
    }

    public partial class TreeNodeInfo
    {
        protected TreeNodeInfo()
        {
            Cells = new System.Collections.Generic.List<TableCellInfo>();
        }

        /// <summary>The spec the node's value is shown and edited through (group, access, options).</summary>
        public DataSpec Spec { get; set; }

        /// <summary>Whether the node may be edited while the project is busy.</summary>
        public bool CanEditDuringBusy { get; set; }

        /// <summary>The name of the image that shows the node's state.</summary>
        public string StateImage { get; set; }
    }

    public partial class TableView
    {
        /// <summary>The background of cells the user may edit, and of those he may not.</summary>
        public static readonly Melmedex.Utilities.Color ReadWriteCellColor = new Melmedex.Utilities.Color(255, 255, 255);
        public static readonly Melmedex.Utilities.Color ReadOnlyCellColor = new Melmedex.Utilities.Color(240, 240, 240);
    }
}
