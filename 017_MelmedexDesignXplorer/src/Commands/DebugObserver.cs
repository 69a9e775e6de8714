using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// A simple observer that merely sends the received events to the TraceWriter.
    /// Causes no actions to the PE.
    /// Allows for fast insight into internal events during development.
    /// </summary>
    class DebugObserver : IEventObserver
    {
        /// <summary>
        /// The observer subscribes to the EventManager for all events. It receives these via the 
        /// overridden Receive method. The received events will then be routed to the TraceWriter.
        /// </summary>
        public DebugObserver()
        {
            // Subscribes to all events on the framework instance. No unsubscribe is shown, so the
            // subscription lasts as long as the event manager keeps it.
            EventManager.FrameworkInstance.Subscribe(this);
        }

        /// <summary>
        /// This method receives the events and writes the data events to the TraceWriter
        /// </summary>
        /// <param name="eventInformation">The event passed from the framework.</param>
        public void Receive(IEvent eventInformation)
        {
            // Events that are not StandardDataEvent are ignored.
            StandardDataEvent dataEvent = eventInformation as StandardDataEvent;

            if (dataEvent != null)
            {
                // Only traces the event; it never changes project state.
                TraceWriter.WriteLine(eventInformation.ToString());
            }
        }
    }

}
