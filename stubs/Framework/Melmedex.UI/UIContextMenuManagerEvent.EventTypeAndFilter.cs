// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's mediators).
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    public partial class UIContextMenuManagerEvent
    {
        /// <summary>The stage of the context menu the event tells of.</summary>
        public enum ContextMenuManagerEventType { Building, Open }

        /// <summary>The stand-in tells of menus as they open.</summary>
        public ContextMenuManagerEventType EventType { get; set; } = ContextMenuManagerEventType.Open;

        /// <summary>The menu's name: "Standard" for a view's own context menu.</summary>
        public string ContextMenuName { get; set; } = "Standard";
    }

    public partial class UIContextMenuManagerEventFilter
    {
        private readonly UIContextMenuManagerEvent.ContextMenuManagerEventType? type;

        public UIContextMenuManagerEventFilter() { }

        /// <summary>Matches the context menu events of that stage only.</summary>
        public UIContextMenuManagerEventFilter(UIContextMenuManagerEvent.ContextMenuManagerEventType type) { this.type = type; }
    }
}
