using System;
using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// A generic event observer for the SingleEntityModifiedEvent
    /// </summary>
    public class SingleEntityModifiedObserver : IEventObserver
    {
        private ISingleEntityModifiedEventHandler _handler;

        /// <summary>
        /// Creates a new observer for the given handler object.
        /// </summary>
        /// <param name="handler">The event handler object.</param>
        public SingleEntityModifiedObserver(ISingleEntityModifiedEventHandler handler)
        {
            // Rejecting null here lets Receive call the handler without a check, since _handler is
            // assigned only in this constructor.
            if (handler == null)
            {
                throw new ApplicationException("Must specify a valid handler object.");
            }
            _handler = handler;
        }

        /// <summary>
        /// Handles a generic SingleEntityModified event.
        /// </summary>
        /// <param name="eventInfo">The event's information.</param>
        public void Receive(IEvent eventInfo)
        {
            // The event is passed on exactly as received, with no type or null check.
            _handler.HandleEvent(eventInfo);
        }
    }
}
