// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    /// <summary>The model of a tree (outline) view: its roots, their children, and editable cells.</summary>
    public abstract partial class TreeModel : TableModel
    {
        public virtual List<string> ColumnLabels { get { return new List<string>(); } }

        public abstract IEnumerable<TreeNodeInfo> GetRoots(object treeContext);

        public abstract IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent);

        public virtual void UpdateState(TreeNodeInfo info) { }

        public virtual bool SetCellValue(TreeNodeInfo node, int cellindex, string value) { return false; }

        public virtual bool OnDragEnter(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse) { return false; }

        public virtual void OnDragMove(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse) { }

        public virtual void OnDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse) { }
    }

    /// <summary>One node of a tree: the object it stands for, its text and its cells.</summary>
    public partial class TreeNodeInfo
    {
        public TreeNodeInfo(object tag, string imageName)
        {
            Tag = tag;
            ImageName = imageName;
            Cells = new List<TableCellInfo>();
        }

        public string ImageName { get; set; }
        /// <summary>The node's cells after the tree column (the models hand them as a sequence).</summary>
        public IEnumerable<TableCellInfo> Cells { get; set; }
    }

    /// <summary>Shows a tree model in a table: the tree and the object its roots are asked for.</summary>
    public partial class TreeTableAdapter : TableModel
    {
        public TreeModel TreeModel { get; set; }
        public object TreeContext { get; set; }
    }
}
