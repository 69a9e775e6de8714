using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    #region DXTreeModelChangedEvent

    /// <summary>
    /// Event raised when the new model tree is created.
    /// </summary>
    public class DXTreeModelChangedEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXTreeModelChanged";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXTreeModelChangedEvent" /> class.
        /// </summary>
        /// <param name="source"> Source of the event. </param>
        public DXTreeModelChangedEvent(string source) : base(EventName, source)
        {
        }
    }

    #endregion

    #region DXTreeModelChangedEventFilter

    /// <summary>
    /// Filter implementation for DXTreeModelChangedEvent events.
    /// </summary>
    public class DXTreeModelChangedEventFilter : IEventFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DXTreeModelChangedEventFilter" /> class.
        /// </summary>
        public DXTreeModelChangedEventFilter() : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DXTreeModelChangedEventFilter" /> class.
        /// </summary>
        /// <param name="source"> Event source to filter on. </param>
        public DXTreeModelChangedEventFilter(string source)
        {
            // A null or empty source means the filter accepts this event from any source.
            _source = source;
        }

        /// <summary>
        /// Returns true if a DXTreeModelChangedEvent from the filtered source (or any source if none is set) is passed in.
        /// </summary>
        /// <param name="eventInfo"> Event to check for a match. </param>
        /// <returns> True if match, false otherwise. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            var eventType = eventInfo as DXTreeModelChangedEvent;

            // Sources are compared with ordinal equality, so case must match exactly.
            return eventType != null && (string.IsNullOrEmpty(_source) || _source == eventType.Source);
        }

        #region Fields

        /// <summary>
        /// Source to filter on.
        /// </summary>
        private readonly string _source;

        #endregion
    }

    #endregion
}
