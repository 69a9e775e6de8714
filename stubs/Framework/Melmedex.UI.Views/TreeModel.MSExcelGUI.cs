// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>How a node looks: its image (its background and tooltip are its cell's), and whether its text can be edited.</summary>
    public partial class TreeNodeInfo
    {
        public bool ReadOnly { get; set; }
        public Image Image { get; set; }
    }
}
