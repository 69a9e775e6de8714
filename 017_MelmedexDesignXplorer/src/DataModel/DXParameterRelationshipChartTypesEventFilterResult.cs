using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
	#region Convergence Chart

    /// <summary>
    /// Filter for the Convergence Chart Created event.
    /// </summary>
    public class DXConvergenceChartChangedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Only the convergence subclass matches; other DXChartCreatedEvent instances are
            // rejected.
            return eventInfo is DXConvergenceChartChangedEvent;
        }
    }

    #endregion

    #region Parameter Relationship Chart

    /// <summary>
    /// Filter for the Parameter Relationship Chart Created event.
    /// </summary>
    public class DXParameterRelationshipChartChangedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Only the parameter relationship subclass matches; a plain DXChartCreatedEvent does
            // not.
            return eventInfo is DXParameterRelationshipChartChangedEvent;
        }
    }

    #endregion
}
