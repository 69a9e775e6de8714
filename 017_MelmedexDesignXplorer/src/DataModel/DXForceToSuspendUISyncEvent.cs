using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    #region DXForceToSuspendUISyncEvent

    /// <summary>
    /// Events raised to trigger suspension of UI refresh on update.
    /// </summary>
    public class DXForceToSuspendUISyncEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXForceToSuspendUISync";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXForceToSuspendUISyncEvent" />
        /// </summary>
        /// <param name="source"> Source of the event. </param>
        /// <param name="step">Checking step</param>
        public DXForceToSuspendUISyncEvent(string source, string step) : base(EventName, source)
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

    #region DXForceToSuspendUISyncEventFilter

    /// <summary>
    /// Filter implementation for DXForceToSuspendUISyncEvent events.
    /// </summary>
    public class DXForceToSuspendUISyncEventFilter : IEventFilter
    {
        /// <summary>
        /// Returns true if DXForceToSuspendUISyncEvent is passed in.
        /// </summary>
        /// <param name="eventInfo">Event to check for a match.</param>
        /// <returns>True if match, false otherwise.</returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Only this type matches; DXForceToSuspendRefreshEvent is a separate type and needs
            // its own filter.
            return eventInfo is DXForceToSuspendUISyncEvent;
        }
    }

    #endregion
}
