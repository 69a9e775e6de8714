using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    #region DXMonitoringEvent

    /// <summary>
    /// Events raised when the Monitoring Configuration has changed.
    /// </summary>
    public class DXMonitoringEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXMonitoringEvent";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXMonitoringEvent" /> class.
        /// </summary>
        /// <param name="model"> model reference associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        public DXMonitoringEvent(DataReference model, string source) : base(EventName, source)
        {
            // A null model is not stored, so Model then returns null.
            if (model != null)
            {
                AddData("Model", model);
            }
        }

        /// <summary>
        /// Gets the model associated with the event.
        /// </summary>
        public DataReference Model => GetData("Model") as DataReference;
    }

    #endregion

    #region DXMonitoringEventFilter

    /// <summary>
    /// Filter for DXMonitoringEvent.
    /// </summary>
    public class DXMonitoringEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Matches on type alone, whatever the model.
            return eventInfo is DXMonitoringEvent;
        }
    }

    #endregion
}
