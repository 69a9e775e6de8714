#region Using directives

using System;
using Melmedex.Core.Commands.Journal;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI;
using Melmedex.Utilities;

#endregion

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Part of the mechanism implemented to avoid releasing the license when the DX scripting commands
    /// are invoked by the 'Run Script' command. The original license fetched when opening the first
    /// DX workspace is not released at the end of the invocation of a DX command.
    /// </summary>
    internal class RunScriptObserver : ISessionObserver, IEventObserver, IDisposable
    {
        /// <summary>
        /// Set only by CommandExecuted, which overwrites it on every journaled command, so any
        /// command other than Run Script clears it.
        /// </summary>
        private bool _isScriptCommandRunning = false;
        private string _currentSource;
        public void Connect()
        {
            UIManager.Instance.EventManager.SubscribeTopic(this, "GuiTransaction");
        }

        public void CommandExecuted(JournalCommand cmd)
        {
            // The register here is paired with the single unregister done when the matching
            // top-level transaction ends in Receive.
            _isScriptCommandRunning = cmd.Name == RunScriptInvoker.Name;
            if( _isScriptCommandRunning )
                Singleton<LicenseManager>.Instance.RegisterContext();
        }

        public void SessionCompleted()
        {
        }

        public void Receive(IEvent eventInformation)
        {
            switch (eventInformation.Name)
            {
                case "Start":
                    // Only the outermost transaction (level 1) is tracked; nested transactions
                    // inside the script neither replace the source nor end the hold.
                    if (((GuiTransactionEvent)eventInformation).TransactionLevel == 1)
                        _currentSource = ((GuiTransactionEvent)eventInformation).Source;
                    break;
                case "End":
                    // The source must match the one recorded at Start, so the end of an unrelated
                    // top-level transaction does not release the hold taken for the script.
                    if (((GuiTransactionEvent)eventInformation).TransactionLevel == 1 &&
                        _isScriptCommandRunning && _currentSource == ((GuiTransactionEvent)eventInformation).Source)
                    {
                        // Cleared before unregistering so that a second End for the same source
                        // cannot unregister twice.
                        _isScriptCommandRunning = false;
                        Singleton<LicenseManager>.Instance.UnregisterContext();
                    }
                    break;
            }
        }

        public void Dispose()
        {
            var eventManager = UIManager.Instance.EventManager;
            // The event manager may already be gone during shutdown, so unsubscribing is skipped
            // when it is null.
            if (eventManager != null)
                eventManager.Unsubscribe(this);
        }
    }
}
