using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Events raised when the user changes the units.
    /// </summary>
    public class DXUnitsChangedEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXUnitsChangedEvent";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DXUnitsChangedEvent" /> class.
        /// </summary>
        /// <param name="context"> The context in which the command issuing this event is running. </param>
        /// <param name="source"> Source of the event. </param>
        public DXUnitsChangedEvent(IFullContext context, string source) : base(EventName, source)
        {
            // A null context is not stored, so Context then returns null.
            if (context != null)
            {
                AddData("CommandContext", context);
            }
        }

        /// <summary>
        /// Gets the context in which the command issuing this event was running.
        /// </summary>
        /// <value> The context in which the command issuing this event was running. </value>
        public IFullContext Context
        {
            get
            {
                var data = GetData("CommandContext");
                // Null when no context was supplied at construction.
                return data != null ? (IFullContext)data : null;
            }
        }
    }

    /// <summary>
    /// Filter for DXUnitsChangedEvent.
    /// </summary>
    public class DXUnitsChangedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Matches on type alone; the context is not inspected.
            return eventInfo is DXUnitsChangedEvent;
        }
    }
}
