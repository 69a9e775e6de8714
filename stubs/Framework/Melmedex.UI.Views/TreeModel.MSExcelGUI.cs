// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Color = System.Drawing.Color;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>How a node looks: its image, background and tooltip, and whether its text can be edited.</summary>
    public partial class TreeNodeInfo
    {
        public bool ReadOnly { get; set; }
        public Color BackColor { get; set; }
        public Image Image { get; set; }
        public string ToolTipText { get; set; }
    }
}
