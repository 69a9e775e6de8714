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
