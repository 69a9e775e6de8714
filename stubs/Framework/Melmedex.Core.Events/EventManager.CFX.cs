// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        private readonly HashSet<IEventObserver> suspended = new HashSet<IEventObserver>();

        /// <summary>The observer gets no events until it is resumed.</summary>
        public void Suspend(IEventObserver observer, SuspendBehavior behavior)
        {
            lock (suspended) suspended.Add(observer);
        }

        public void Resume(IEventObserver observer)
        {
            lock (suspended) suspended.Remove(observer);
        }

        private bool IsSuspended(IEventObserver observer)
        {
            lock (suspended) return suspended.Contains(observer);
        }
    }
}
