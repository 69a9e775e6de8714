/*
 * Posts an action to the Qt event loop thread as a native function pointer and blocks the caller
 * until it has run. Any exception from the action is rethrown on the calling thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Runs actions on the thread of the Qt event loop (the one that called startEventLoop) and
    /// waits for them.
    /// </summary>
    public class QtInvoker
    {
        private delegate void UIAction();

        private readonly QtRenderer _renderer;

        public QtInvoker(QtRenderer renderer)
        {
            _renderer = renderer;
        }

        public void InvokeAndWait(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEvent(false))
            {
                UIAction callback = () =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        // Caught here so that it does not escape into native code; it is rethrown
                        // after the wait, wrapped in InvalidOperationException.
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                };
                QtRenderer.invokeUIThread(Marshal.GetFunctionPointerForDelegate(callback));
                done.WaitOne();
                // The function pointer does not keep the delegate alive, so the delegate must stay
                // reachable until the native side has called it.
                GC.KeepAlive(callback);
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
        }
    }
}
