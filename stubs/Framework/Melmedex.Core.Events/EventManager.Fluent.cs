// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Events
{
    /// <summary>Observers subscribed with a filter get each published event the filter matches.</summary>
    public partial class EventManager
    {
        private readonly List<KeyValuePair<IEventObserver, IEventFilter>> observers = new List<KeyValuePair<IEventObserver, IEventFilter>>();
        private bool delivering;

        public void Subscribe(IEventObserver observer, IEventFilter filter)
        {
            lock (observers)
            {
                if (!delivering)
                {
                    Published += (sender, e) => Deliver(e.Event);
                    delivering = true;
                }
                observers.Add(new KeyValuePair<IEventObserver, IEventFilter>(observer, filter));
            }
        }

        public void Unsubscribe(IEventObserver observer)
        {
            lock (observers) observers.RemoveAll(p => p.Key == observer);
        }

        internal void Deliver(IEvent published)
        {
            List<KeyValuePair<IEventObserver, IEventFilter>> matching;
            lock (observers) matching = observers.Where(p => (p.Value == null || p.Value.IsMatch(published)) && !IsSuspended(p.Key)).ToList();
            foreach (KeyValuePair<IEventObserver, IEventFilter> pair in matching) pair.Key.Receive(published);
        }
    }
}
