// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class UIEvents
    {
        /// <summary>A context menu is about to show: handlers add their dynamic entries.</summary>
        public event EventHandler<FrameworkEventArgs> ContextMenuShown;

        public void RaiseContextMenuShown(FrameworkEventArgs args)
        {
            var handler = ContextMenuShown;
            if (handler != null) handler(this, args);
        }
    }
}
