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

        /// <summary>Runs an operation a shown menu holds as an entry (one an add-in made for that menu).</summary>
        public void InvokeOperation(Melmedex.UI.Interfaces.IGuiOperation operation)
        {
            operation.Invoke(new GuiOperationContext(View, Melmedex.Core.Framework.Session.Current.CommandManager.RootContext));
        }

        /// <summary>Shows the context menu of the view's selection: its entries are the registered operations it can run and those the add-ins add while it shows.</summary>
        public ContextMenuManager ShowContextMenu(View view)
        {
            contextMenuManager.Entities.Clear();
            var shown = new UIContextMenuManagerEvent("Context Menu Shown", view);
            EventManager.PublishAndWait(shown);
            // Add-ins that add their entries through the framework's UI events hear it there.
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.UIEvents.RaiseContextMenuShown(
                new Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs(Melmedex.Core.Framework.Session.Current.CommandManager.RootContext, shown));
            return contextMenuManager;
        }
    }
}
