using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Project About To Save Event Filter.
    /// </summary>
    public class ProjectAboutToSaveFilter : IEventFilter
    {
        /// <summary>
        /// Returns true if the event is a Project About To Save Event.
        /// </summary>
        /// <param name="eventInfo">Melmedex Project Event.</param>
        /// <returns>True if Project About To Save Event.</returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Exact, case-sensitive name match.
            return eventInfo.Name == "ProjectAboutToSave";
        }
    }
}
