// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public static class ProjectReplaceEventFilter
    {
        /// <summary>Whether the event tells that the project was replaced (or, where asked, is about to be, or recovered).</summary>
        public static bool MatchProjectReplaced(IEvent eventInfo, bool includeAboutToReplace, bool includeRecovered)
        {
            return eventInfo.Name == "ProjectReplaced"
                || includeAboutToReplace && eventInfo.Name == "ProjectAboutToReplace"
                || includeRecovered && eventInfo.Name == "ProjectRecovered";
        }
    }
}
