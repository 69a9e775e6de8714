// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's tables).
using Melmedex.Utilities;

namespace Melmedex.UI.Views
{
    public partial class TableCellInfo
    {
        /// <summary>How the cell shows its value's state.</summary>
        public enum CellState { Normal, Error, UpdateInProgress }

        public CellState State { get; set; }
        public Color ForeColor { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool ButtonEnabled { get; set; }
        public bool UpToDate { get; set; }
        public Melmedex.UI.Toolkit.Alignment TextAlignment { get; set; }
    }
}

namespace Melmedex.UI.Views
{
    /// <summary>A cell showing a check box (its value the check) with a text.</summary>
    public class CheckBoxTableCellInfo : TableCellInfo
    {
        public CheckBoxTableCellInfo(bool isChecked, bool isReadOnly, string text) : this(isChecked, isReadOnly) { DisplayText = text; }

        private CheckBoxTableCellInfo(bool isChecked, bool isReadOnly) : base((object)isChecked, isReadOnly) { }
    }

    /// <summary>A cell showing an icon button; IconCellID names the image the button shows in full.</summary>
    public class IconTableCellInfo : TableCellInfo
    {
        public IconTableCellInfo(Melmedex.UI.Toolkit.Image image, string iconCellId = null) : base((object)null, true)
        {
            Image = image;
            IconCellID = iconCellId;
        }

        public string IconCellID { get; private set; }

        public string ImagePath { get; set; }
    }
}
