using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event Filter Class for ApplicationAboutToExit Event
    /// </summary>
    public class ApplicationAboutToExitFilter : IEventFilter
    {
        /// <summary>
        /// returns true if the eventInfo is an  ApplicationAboutToExitEvent
        /// </summary>
        /// <param name="eventInfo">Melmedex event object</param>
        /// <returns>
        /// Returns true if eventInfo is an ApplicationAboutToExitEvent, false otherwise
        /// </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // The match is by exact, case-sensitive event name.
            return eventInfo.Name == "ApplicationAboutToExit";
        }
    } //end of ApplicationAboutToExitFilter
}
