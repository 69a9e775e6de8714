using Melmedex.Core.Events;
using Melmedex.Core.DataModel;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event observer for ProjectAboutToSave events.  Forwards core events to a given ProjectAboutToSaveEventHandler.
    /// </summary>
    public class ProjectAboutToSaveObserver : IEventObserver
    {
        /// <summary>
        /// Constructor forwards core events to a ProjectAboutToSaveEventHandler in the core queue
        /// </summary>
        /// <param name="handler">Handler that implements the ProjectAboutToSaveEventHandler interface to handle the specific events.</param>
        public ProjectAboutToSaveObserver(IProjectAboutToSaveEventHandler handler)
        {
            if (handler == null)
            {
                throw new System.ApplicationException("Must specify a valid handler object.");
            }
            _handler = handler;
        }

        /// <summary>
        /// Handles events coming in from the Framework
        /// </summary>
        /// <param name="eventInfo">The Melmedex event that is to be handled</param>
        public void Receive(IEvent eventInfo)
        {
            // The name check is repeated here, so the handler sees only ProjectAboutToSave events
            // even if the observer was subscribed with a broader filter.
            if (eventInfo.Name == "ProjectAboutToSave")
            {
                _handler.HandleEvent(eventInfo);
            }
        }

        /// Handler that was passed in, messages will be forwarded to this handler
        private IProjectAboutToSaveEventHandler _handler;

    }
}
