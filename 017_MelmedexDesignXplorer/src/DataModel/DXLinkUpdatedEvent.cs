using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    #region DXLinkUpdatedEvent

    /// <summary>
    /// Event raised when the new data link state is updated.
    /// </summary>
    public class DXLinkUpdatedEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXLinkUpdated";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXLinkUpdatedEvent" /> class.
        /// </summary>
        /// <param name="source"> Source of the event. </param>
        public DXLinkUpdatedEvent(string source) : base(EventName, source)
        {
        }
    }

    #endregion

    #region DXLinkUpdatedEventFilter

    /// <summary>
    /// Filter implementation for DXLinkUpdatedEvent events.
    /// </summary>
    public class DXLinkEventFilter : IEventFilter
    {


        /// <summary>
        /// Returns true if a DXLinkUpdatedEvent is passed in.
        /// </summary>
        /// <param name="eventInfo"> Event to check for a match. </param>
        /// <returns> True if match, false otherwise. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Type test, so any subclass of DXLinkUpdatedEvent also matches; the source is not
            // checked.
            var eventType = eventInfo as DXLinkUpdatedEvent;

            return eventType != null;
        }
    }

    #endregion
}
