// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class UIEvents
    {
        /// <summary>A context menu is about to show (its UIContextMenuManagerEvent in the arguments): handlers add their entries.</summary>
        public event EventHandler<FrameworkEventArgs> ContextMenuShown;

        public void OnContextMenuShown(FrameworkEventArgs e) { if (ContextMenuShown != null) ContextMenuShown(this, e); }
    }
}
