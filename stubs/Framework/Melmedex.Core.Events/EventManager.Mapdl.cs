// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        private readonly List<IEventObserver> observers = new List<IEventObserver>();

        public void Subscribe(IEventObserver observer)
        {
            lock (observers) if (!observers.Contains(observer)) observers.Add(observer);
        }

        public void Unsubscribe(IEventObserver observer)
        {
            lock (observers) observers.Remove(observer);
        }

        public bool IsObserverSubscribed(IEventObserver observer)
        {
            lock (observers) return observers.Contains(observer);
        }

        /// <summary>Hands the event to every subscribed observer, in the order they subscribed.</summary>
        public void Publish(IEvent published)
        {
            List<IEventObserver> current;
            lock (observers) current = new List<IEventObserver>(observers);
            foreach (IEventObserver observer in current) observer.Receive(published);
        }
    }
}
