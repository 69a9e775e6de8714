using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Event class fired when a chart is created in DX.
    /// </summary>
    public class DXChartCreatedEvent : DXStandardEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DXChartCreatedEvent" /> class.
        /// </summary>
        /// <param name="eventName"> name of the event. </param>
        /// <param name="chart"> chart associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        /// <param name="model"> model associated with this event. </param>
        public DXChartCreatedEvent(string eventName, DataReference chart, string source, DataReference model) : base(eventName, source)
        {
            // The event name comes from the caller, so subclasses give their own names while
            // sharing this data layout.
            if (chart != null)
            {
                AddData("Chart", chart);
            }
            if (model != null)
            {
                AddData("Model", model);
            }
        }

        /// <summary>
        /// Gets the chart associated with this event.
        /// </summary>
        public DataReference Chart
        {
            get
            {
                var data = GetData("Chart");
                // Null when no chart was given; a non-DataReference entry would throw on the cast.
                return data != null ? (DataReference)data : null;
            }
        }

        /// <summary>
        /// Gets the model associated with this event.
        /// </summary>
        public DataReference Model
        {
            get
            {
                var data = GetData("Model");
                return data != null ? (DataReference)data : null;
            }
        }
    }

    /// <summary>
    /// Filter for the Chart Created event.
    /// </summary>
    public class DXChartCreatedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Matches both chart-type subclasses, since they derive from DXChartCreatedEvent.
            return eventInfo is DXChartCreatedEvent;
        }
    }
}
