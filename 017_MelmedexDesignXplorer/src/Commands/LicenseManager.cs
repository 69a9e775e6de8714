/*
 * Keeps a process-wide count of active contexts and stops the native license service once the last
 * one is gone. If updates are still running, it waits for them to finish first. RegisterContext
 * and UnregisterContext change the count under one lock. When the count reaches zero, the release
 * either happens at once or is deferred by subscribing to UpdateMonitor's all-updates-completed
 * event. A registration that arrives before that event fires cancels the deferred release.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.DesignXplorer.Interop;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    public sealed class LicenseManager : Singleton<LicenseManager>
    {
        private bool _hasPendingRequest;
        private int _activeContextsCount;
        private readonly object _locker = new object();

        private LicenseManager()
        {
        }

        public void RegisterContext()
        {
            lock (_locker)
            {
                ++_activeContextsCount;
                // A new context means the license is needed again, so any release still waiting on
                // updates is dropped.
                CancelPendingRequest();
            }
        }

        public void UnregisterContext()
        {
            lock (_locker)
            {
                --_activeContextsCount;
                // Clamping at zero stops a surplus unregister from leaving a negative count.
                // Otherwise later registrations would have to climb back out of it before the
                // count meant anything again.
                if (_activeContextsCount <= 0)
                {
                    _activeContextsCount = 0;
                    ReleaseLicenseAsSoonAsPossible();
                }
            }
        }

        public bool HasLicenseFailure()
        {
            return NativeMethods.HasDesignXplorerLicenseFailure();
        }

        public UserReadableFailureException GetLicenseFailureMessage(string msg = "")
        {
            msg += Message.Format("License Failure.");
            return new UserReadableFailureException(msg)
                      .OverrideVisibility(MessageType.Text)
                      .SetDetails(Message.Format("See the message view for more details."))
                      .SetMessageType(MessageType.Text)
                      .SetIncludeCallStack(false);
        }

        private void CancelPendingRequest()
        {
            if (_hasPendingRequest)
            {
                UpdateMonitor.Instance.OnAllUpdatesCompleted -= HandleAllUpdatesCompleted;
                _hasPendingRequest = false;
            }
        }

        private void ReleaseLicenseAsSoonAsPossible()
        {
            if (UpdateMonitor.Instance.HasActiveUpdates())
            {
                // The release is deferred: HandleAllUpdatesCompleted runs when the updates finish,
                // unless RegisterContext cancels it first.
                UpdateMonitor.Instance.OnAllUpdatesCompleted += HandleAllUpdatesCompleted;
                _hasPendingRequest = true;
            }
            else
                HandleAllUpdatesCompleted();
        }

        private void HandleAllUpdatesCompleted()
        {
            // Unsubscribing first means the handler runs once for each deferred request.
            CancelPendingRequest();
            NativeMethods.StopDesignXplorerLicenseService();
        }
    }
}
