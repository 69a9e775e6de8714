// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.Events;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        private readonly ContextMenuManager contextMenuManager = new ContextMenuManager();

        public ContextMenuManager ContextMenuManager { get { return contextMenuManager; } }

        /// <summary>The define context of the GUI, for operations registered after the add-ins loaded.</summary>
        private GuiDefineContext GuiDefineContext() { return new GuiDefineContext(this); }

        /// <summary>Shows the context menu of the view's selection: its entries are the registered operations it can run and those the add-ins add while it shows.</summary>
        public ContextMenuManager ShowContextMenu(View view)
        {
            contextMenuManager.Entities.Clear();
            EventManager.PublishAndWait(new UIContextMenuManagerEvent("Context Menu Shown", view));
            return contextMenuManager;
        }
    }
}
