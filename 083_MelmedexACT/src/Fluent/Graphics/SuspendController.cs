/*
 * Signals resumption once: Resumed fires on the first Resume call or on Dispose, whichever comes
 * first.
 */
using System;
using Melmedex.ACT.Interfaces.Graphics;


namespace Melmedex.ACT.Fluent.Graphics
{
    internal class SuspendController : ISuspendController, IDisposable
    {
        public event EventHandler Resumed;

        private bool _fired;
        protected virtual void OnResumed()
        {
            Resumed?.Invoke(this, EventArgs.Empty);
        }

        public void Resume()
        {
            // Later calls, including Dispose after Resume, return without raising the event again.
            if (!_fired)
            {
                _fired = true;
                OnResumed();
            }
        }

        public void Dispose()
        {
            Resume();
        }
    }
}
