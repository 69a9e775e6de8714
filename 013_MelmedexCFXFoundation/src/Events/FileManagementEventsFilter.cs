using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event Filter Class for MELMEDEX File Management Unregister and Repair events
    /// </summary>
    public class FileManagementEventsFilter : IEventFilter
    {
        /// <summary>
        /// returns true if the eventInfo is a FilesUnregisteredEvent or FilesRepairedEvent
        /// </summary>
        /// <param name="eventInfo">Melmedex event object</param>
        /// <returns>
        /// Returns true if eventInfo is a FilesUnregisteredEvent or FilesRepairedEvent, false otherwise
        /// </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Exact, case-sensitive names; the order of the two checks does not matter.
            return eventInfo.Name == "FilesRepaired" || eventInfo.Name == "FilesUnregistered";
        }
    }
}
