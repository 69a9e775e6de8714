using System;
using Melmedex.UI;
using Melmedex.UI.Workspaces;
using Melmedex.Core.Events;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// In GUI mode, this object 'replaces' Core implementation of singleton LicenseManager. This ensures that
    /// the last workspace closed by the end user release the license.
    /// This magic key was required to cleanly release the license acquired by DX in GUI mode.
    /// In batch mode, the licenseManager doesn't manage the license.
    /// </summary>
    internal class TabEventObserver : IEventObserver, IDisposable
    {
        public TabEventObserver()
        {
            // Both topics are subscribed because the close notification can arrive as either event
            // name handled in Receive.
            UIManager.Instance.EventManager.SubscribeTopics(this, new[] { "Workspace", "VIEW" });
        }

        public void Receive(IEvent eventInformation)
        {
            // The Core component can send 'TabContext' event notification, or 'WorkspaceAboutToClose' notification,
            // depending on the end user configuration and usage of WB. Using one or the other event notification
            // solves the issue reported by DX-11539.
            if (eventInformation.Name == "TabContextClolsed" ||
                eventInformation.Name == "WorkspaceAboutToClose")
            {
                // Either event name is accepted only when its payload is a
                // TabContextAboutToCloseEvent; any other payload type is ignored.
                TabContextAboutToCloseEvent tabContextClosedEvent = eventInformation as TabContextAboutToCloseEvent;
                if (tabContextClosedEvent != null)
                {
                    var owner = tabContextClosedEvent.Tab.Owner as string;
                    // Only tabs whose Owner is this exact string take part, so register and
                    // unregister stay paired per DesignXplorer tab and other tabs never touch the
                    // license count.
                    if (owner != null && owner == "DesignXplorer_MagicKey")
                    {
                        Singleton<LicenseManager>.Instance.UnregisterContext();
                    }
                }
            }
            else if (eventInformation.Name == "TabContextCreated")
            {
                TabContextCreatedEvent tabContextCreatedEvent = eventInformation as TabContextCreatedEvent;
                if (tabContextCreatedEvent != null)
                {
                    var owner = tabContextCreatedEvent.Tab.Owner as string;
                    if (owner != null && owner == "DesignXplorer_MagicKey")
                    {
                        // Each created DesignXplorer tab registers once; the license is held until
                        // every one of them has been matched by an unregister on close.
                        Singleton<LicenseManager>.Instance.RegisterContext();
                    }
                }
            }
        }

        public void Dispose()
        {
            if (UIManager.Instance.EventManager != null)
                UIManager.Instance.EventManager.Unsubscribe(this);
        }
    }
}
