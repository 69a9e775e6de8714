// Stand-in of the host component system's registration-free COM helper (see README): written from its callers.
using System.Collections.Generic;

namespace Melviren.ComponentSystem.Interop
{
    /// <summary>An event of the component system as its native observers get it.</summary>
    public class EventInfoCppImpl
    {
        public string Name { get; set; }
        public string Source { get; set; }
        public string Topic { get; set; }
    }

    /// <summary>A native object that observes the component system's events.</summary>
    public interface IEventObserverCpp
    {
        void Receive(EventInfoCppImpl eventInfo);
    }

    /// <summary>Subscribes a managed observer to the events of the component system's native objects.</summary>
    public class EventSubscribeCpp
    {
        private readonly List<IEventObserverCpp> _observers = new List<IEventObserverCpp>();

        /// <summary>The native observer gets the events sent through Receive from now on.</summary>
        public void Subscribe(object observer)
        {
            lock (_observers) _observers.Add((IEventObserverCpp)observer);
        }

        public void Unsubscribe(object observer)
        {
            lock (_observers) _observers.Remove(observer as IEventObserverCpp);
        }

        /// <summary>Sends the event to every subscribed native observer.</summary>
        public void Receive(EventInfoCppImpl eventInfo)
        {
            List<IEventObserverCpp> observers;
            lock (_observers) observers = new List<IEventObserverCpp>(_observers);
            foreach (IEventObserverCpp observer in observers) observer.Receive(eventInfo);
        }
    }
}
