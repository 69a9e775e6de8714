// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class TableLayoutPanelObsolete
    {
        /// <summary>The label that names a control: the label in the cell before it, or in the cell above it.</summary>
        public override string CaptionOf(Control control)
        {
            foreach (var cell in cells)
            {
                if (cell.Value != control) continue;
                int row = cell.Key / 1000, column = cell.Key % 1000;
                Label label = (column > 0 ? GetCell(row, column - 1) : null) as Label ?? GetCell(row - 1, column) as Label;
                return label != null ? label.Text : null;
            }
            return null;
        }
    }
}
