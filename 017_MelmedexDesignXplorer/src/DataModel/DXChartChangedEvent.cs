using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Event class fired when Chart Selection is changed.
    /// </summary>
    public class DXChartChangedEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXChartSelectionChanged";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXChartChangedEvent" /> class.
        /// </summary>
        /// <param name="chart"> chart associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        /// <param name="force"> true if the event is to force update. </param>
        public DXChartChangedEvent(DataReference chart, string source, bool force) : base(EventName, source)
        {
            // Chart is stored only when non-null, but Force is always stored, even when false.
            if (chart != null)
            {
                AddData("Chart", chart);
            }
            AddData("Force", force);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DXChartChangedEvent" /> class.
        /// </summary>
        /// <param name="chart"> chart associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        /// <param name="force"> true if the event is to force update. </param>
        /// <param name="isRsm"> true if the chart corresponds to a response surface. </param>
        public DXChartChangedEvent(DataReference chart, string source, bool force, bool isRsm) : this(chart, source, force)
        {
            // Runs after the three-argument constructor, so Chart and Force are already added.
            AddData("IsRsm", isRsm);
        }

        /// <summary>
        /// Gets the chart associated with this event.
        /// </summary>
        public DataReference Chart
        {
            get
            {
                var data = GetData("Chart");
                // Absent data maps to null; any present value must be a DataReference or the cast
                // throws.
                return data != null ? (DataReference)data : null;
            }
        }

        /// <summary>
        /// Gets the value indicating whether this event forced update or not.
        /// </summary>
        public bool Force
        {
            get
            {
                var data = GetData("Force");
                // A missing entry reads as false; a present non-bool value would throw on the
                // cast.
                return data != null && (bool)data;
            }
        }

        /// <summary>
        /// Gets the value indicating whether the chart corresponds to a response surface or not.
        /// </summary>
        public bool IsRsm
        {
            get
            {
                var data = GetData("IsRsm");
                // IsRsm is only added by the four-argument constructor, so events built without it
                // report false.
                return data != null && (bool)data;
            }
        }
    }

    /// <summary>
    /// Filter for DXChartSelectionChanged event.
    /// </summary>
    public class DXChartChangedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Matches by type, not by EventName, so any subclass also passes.
            return eventInfo is DXChartChangedEvent;
        }
    }
}
