using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Events raised when the DX model data (eg. design point set) has changed.
    /// </summary>
    public class DXModelUpdatedEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXModelUpdatedEvent";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXModelUpdatedEvent" /> class.
        /// </summary>
        /// <param name="model"> model reference associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        public DXModelUpdatedEvent(DataReference model, string source) : base(EventName, source)
        {
            // A null model adds no "Model" entry, so Model reads back as null rather than failing.
            if (model != null)
            {
                AddData("Model", model);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DXModelUpdatedEvent" /> class.
        /// </summary>
        /// <param name="model"> model reference associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        /// <param name="refreshonly"> model is to be refreshed only. </param>
        public DXModelUpdatedEvent(DataReference model, string source, bool refreshonly) : base(EventName, source)
        {
            if (model != null)
            {
                AddData("Model", model);
            }
            // RefreshOnly is stored only when true; an absent entry reads as false through the
            // nullable cast.
            if (refreshonly)
            {
                AddData("RefreshOnly", true);
            }
        }

        /// <summary>
        /// Gets a boolean representing if the event only refreshing the model and no update is required.
        /// </summary>
        public bool RefreshOnly => (bool?)GetData("RefreshOnly") == true;

        /// <summary>
        /// Gets the model associated with the event.
        /// </summary>
        public DataReference Model => GetData("Model") as DataReference;
    }

    /// <summary>
    /// Filter for DXModelUpdatedEvent.
    /// </summary>
    public class DXModelUpdatedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Type test, so derived events such as DXDesignSetUpdatedEvent also match this filter.
            return eventInfo is DXModelUpdatedEvent;
        }
    }
}
