using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event Filter Class for Project (Save, Replace, Revert) and System Delete Events
    /// </summary>
    public class ExternalEditorOpenCoreEventsFilter : IEventFilter
    {
        /// <summary>
        /// returns true if the eventInfo should be handled by the ExternalEditorOpenEventHandler
        /// </summary>
        /// <param name="eventInfo">Melmedex event object</param>
        /// <returns>
        /// Returns true if eventInfo is a ProjectAboutToSave, ProjectAboutToReplace, ProjectAboutToRevert,
        /// ProjectRevertRequested or a SystemAboutToDelete event, false otherwise
        /// </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Exact, case-sensitive name match on any of these five project and system events;
            // every other event, including ProjectSaved, is rejected.
            return ( eventInfo.Name == "ProjectAboutToSave" ||
                    eventInfo.Name == "ProjectAboutToReplace" ||
                     eventInfo.Name == "ProjectAboutToRevert" ||
                     eventInfo.Name == "ProjectRevertRequested" ||
                     eventInfo.Name == "SystemAboutToDelete"
                   );
        }
    }
}
