using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    #region DXForceToSuspendRefreshEvent

    /// <summary>
    /// Events raised to trigger suspension of UI refresh on update.
    /// </summary>
    public class DXForceToSuspendRefreshEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXForceToSuspendRefresh";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXForceToSuspendRefreshEvent" />
        /// </summary>
        /// <param name="source"> Source of the event. </param>
        /// <param name="step">Checking step</param>
        public DXForceToSuspendRefreshEvent(string source, string step) : base(EventName, source)
        {
            // An empty step is treated like null and not stored, so Step then reads back as null.
            if (!string.IsNullOrEmpty(step))
            {
                AddData("Step", step);
            }
        }

        /// <summary>
        /// Returns the checking step.
        /// </summary>
        public string Step
        {
            get
            {
                var data = GetData("Step");
                // Null when no step was given, including when an empty string was passed.
                return data != null ? (string)data : null;
            }
        }
    }

    #endregion

    #region DXForceToSuspendRefreshEventFilter

    /// <summary>
    /// Filter implementation for DXForceToSuspendRefreshEvent events.
    /// </summary>
    public class DXForceToSuspendRefreshEventFilter : IEventFilter
    {
        /// <summary>
        /// Returns true if DXForceToSuspendRefreshEvent is passed in.
        /// </summary>
        /// <param name="eventInfo">Event to check for a match.</param>
        /// <returns>True if match, false otherwise.</returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Only this type matches; DXForceToSuspendUISyncEvent needs its own filter.
            return eventInfo is DXForceToSuspendRefreshEvent;
        }
    }

    #endregion
}
