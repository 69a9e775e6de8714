// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Toolkit.WindowManager
{
    /// <summary>The header of a pane: its title and which of its buttons show.</summary>
    public partial class WindowHeader : Control
    {
        public bool CloseVisible { get; set; }
        public bool AuxDropDownVisible { get; set; }
        public bool DropDownVisible { get; set; }
        public bool PinVisible { get; set; }
        public bool Active { get; set; }
        public bool ArrangeVisible { get; set; }
        public bool RestoreVisible { get; set; }
        public bool MinimizeVisible { get; set; }
    }
}
