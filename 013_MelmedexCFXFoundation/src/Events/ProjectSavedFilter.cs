using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Project Saved Event Filter.
    /// </summary>
    public class ProjectSavedFilter : IEventFilter
    {
        /// <summary>
        /// Returns true if the event is a SAVE event.
        /// </summary>
        /// <param name="eventInfo">Melmedex Project Event.</param>
        /// <returns>True if Project Saved Event.</returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Exact, case-sensitive name match.
            return eventInfo.Name == "ProjectSaved";
        }
    }
}
