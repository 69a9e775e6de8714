/*
 * Adds the "Copy Design Points To" entries to the standard context menu by observing UI events
 * rather than through an operation attribute. The constructor subscribes to context-menu
 * "Building" events. Receive passes each matching event's view to
 * CopyDesignPointsToGuiOperation.BuildCopyDesignPointsToMenu. The entries keep being built until
 * Disconnect unsubscribes the observer.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using GuiOperation = Melmedex.UI.GuiOperation;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Used to add the "Copy Design Points To" entries in the standard context menu
    /// </summary>
    internal class DesignPointsTableModelContextMenuMediator : IEventObserver
    {
        public DesignPointsTableModelContextMenuMediator()
        {
            UIEventManager eventManager = UIManager.Instance.EventManager;
            // Without an event manager nothing is subscribed, so Receive is never called and no
            // entries are added.
            if (eventManager != null)
            {
                eventManager.Subscribe(this,
                    new UIContextMenuManagerEventFilter(UIContextMenuManagerEvent.ContextMenuManagerEventType.Building));
            }
        }

        public void Receive(IEvent eventInformation)
        {
            UIContextMenuManagerEvent contextMenuManagerEvent = eventInformation as UIContextMenuManagerEvent;

            // Non-menu events, and building events for any menu other than "Standard", are
            // ignored.
            if (contextMenuManagerEvent != null && contextMenuManagerEvent.ContextMenuName == "Standard")
            {
                CopyDesignPointsToGuiOperation.BuildCopyDesignPointsToMenu(contextMenuManagerEvent.View);
            }
        }

        public void Disconnect()
        {
            UIEventManager eventManager = UIManager.Instance.EventManager;
            // Disconnect needs the same event manager that was used for subscribing; if it is
            // null, the subscription stays in place.
            if (eventManager != null)
            {
                eventManager.Unsubscribe(this);
            }
        }
    }
}
