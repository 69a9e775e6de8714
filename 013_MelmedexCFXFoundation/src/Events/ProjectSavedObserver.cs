using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event observer for ProjectSaved events.  Forwards core events to a given ProjectSavedEventHandler.
    /// </summary>
    public class ProjectSavedObserver : IEventObserver
    {
        /// <summary>
        /// Constructor forwards core events to a ProjectSavedEventHandler in the core queue
        /// </summary>
        /// <param name="handler">Handler that implements the ProjectSavedEventHandler interface to handle the specific events.</param>
        public ProjectSavedObserver(IProjectSavedEventHandler handler)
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
            // The name check is repeated here, so the handler receives only ProjectSaved events
            // whatever filter was used at subscription.
            if (eventInfo.Name == "ProjectSaved")
            {
                _handler.HandleEvent(eventInfo);
            }
        }

        /// Handler that was passed in, messages will be forwarded to this handler
        private IProjectSavedEventHandler _handler;

    }
}
