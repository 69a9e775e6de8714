/*
 * Tracks whether any callback fired while this object lived: construction sets NoCallbackCalled
 * and subscribes to the static AfterCallbackCalled event, the handler clears the flag, and Dispose
 * must run to unsubscribe.
 */
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    internal class CallbackCalledInfo : IDisposable
    {
        public CallbackCalledInfo()
        {
            NoCallbackCalled = true;
            CallbackWebObject.AfterCallbackCalled += OnAfterCallbackCalled;
        }

        public void Dispose()
        {
            CallbackWebObject.AfterCallbackCalled -= OnAfterCallbackCalled;
        }

        private void OnAfterCallbackCalled(object sender, EventArgs e)
        {
            NoCallbackCalled = false;
        }

        public Boolean NoCallbackCalled { get; private set; }
    }
}
