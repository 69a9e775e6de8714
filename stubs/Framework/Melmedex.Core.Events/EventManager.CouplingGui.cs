// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>Whether the observer is subscribed with the filter.</summary>
        public bool IsObserverSubscribed(IEventObserver observer, IEventFilter filter)
        {
            lock (observers) return observers.Any(p => p.Key == observer && p.Value == filter);
        }
    }
}
