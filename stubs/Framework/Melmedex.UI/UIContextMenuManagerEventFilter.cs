// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    /// <summary>Lets through the context menu's events.</summary>
    public partial class UIContextMenuManagerEventFilter : IEventFilter
    {
        public bool IsMatch(IEvent eventinfo) { UIContextMenuManagerEvent menu = eventinfo as UIContextMenuManagerEvent; return menu != null && (type == null || menu.EventType == type); }
    }
}
