// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>Subscribes an observer to the events it matches, where it is its own filter, else to every event.</summary>
        public void Subscribe(IEventObserver observer)
        {
            lock (observers) if (IsObserverSubscribed(observer)) return;
            Subscribe(observer, observer as IEventFilter);
        }

        public bool IsObserverSubscribed(IEventObserver observer)
        {
            lock (observers) return observers.Exists(p => p.Key == observer);
        }

        /// <summary>Hands the event to every subscribed observer whose filter matches, in the order they subscribed.</summary>
        public void Publish(IEvent published)
        {
            StandardEvent standard = published as StandardEvent;
            if (standard != null && delivering) PublishAndWait(standard);
            else Deliver(published);
        }
    }
}
