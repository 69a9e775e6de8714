using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// The interface for handling a DataModifiedEvent or a DataChangingEvent. Will give
    /// an IEvent object, which can be interrogated for which entity was modified. The
    /// containing entity is also sent - so the new value can be seen by getting the property
    /// value from the entity.
    /// </summary>
    public interface ISingleEntityModifiedEventHandler
    {
        /// <summary>
        /// Both modified and changing events arrive here; check eventInfo to tell which, then read
        /// the new value from the entity.
        /// </summary>
        void HandleEvent(IEvent eventInfo);
    }
}
