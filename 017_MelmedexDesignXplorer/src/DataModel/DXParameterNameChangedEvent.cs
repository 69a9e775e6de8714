using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Events raised when the user changes any name of an element used in the DX as a parameter.
    /// </summary>
    public class DXParameterNameChangedEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXParameterNameChangedEvent";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXParameterNameChangedEvent" /> class.
        /// </summary>
        /// <param name="context"> The context in which the command issuing this event is running. </param>
        /// <param name="source"> Source of the event. </param>
        public DXParameterNameChangedEvent(IFullContext context, string source) : base(EventName, source)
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
                // Null when no context was supplied; a stored value of another type would throw on
                // the cast.
                return data != null ? (IFullContext)data : null;
            }
        }
    }

    /// <summary>
    /// Filter for DXParameterNameChangedEvent.
    /// </summary>
    public class DXParameterNameChangedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Matches on type alone, whatever the source or context.
            return eventInfo is DXParameterNameChangedEvent;
        }
    }
}
