// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A menu shown on a right click. The stand-in draws nothing: Show makes it visible at the point.</summary>
    public partial class ContextMenu : Control
    {
        public List<MenuItem> Items { get; } = new List<MenuItem>();

        public Point ShownAt { get; private set; }

        public void Show(Point position)
        {
            ShownAt = position;
            Visible = true;
            Opened(this);
        }
    }
}
