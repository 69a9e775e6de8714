// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A pop-up menu of items; the stand-in shows nothing and only remembers where it was shown.</summary>
    public partial class ContextMenu : Control
    {
        public List<MenuItem> Items { get; } = new List<MenuItem>();

        public bool IsShown { get; private set; }

        public void Show(Drawing.Point location) { IsShown = true; }
    }
}
