// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        private readonly List<KeyValuePair<IEventObserver, IEventFilter>> observers = new List<KeyValuePair<IEventObserver, IEventFilter>>();

        public void Subscribe(IEventObserver observer, IEventFilter filter)
        {
            lock (observers) observers.Add(new KeyValuePair<IEventObserver, IEventFilter>(observer, filter));
        }

        /// <summary>Hands the event to each observer whose filter matches it, at once.</summary>
        public void PublishAndWait(IEvent published) { Notify(published); }

        private void Notify(IEvent published)
        {
            List<KeyValuePair<IEventObserver, IEventFilter>> matching;
            lock (observers) matching = observers.Where(p => p.Value == null || p.Value.IsMatch(published)).ToList();
            foreach (KeyValuePair<IEventObserver, IEventFilter> pair in matching) pair.Key.Receive(published);
        }
    }
}
