// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.UI.Standard
{
    /// <summary>An event of the "Project" topic that a GUI operation publishes (e.g. ProjectOperationFailed).</summary>
    public partial class ProjectRelatedEvent : StandardEvent
    {
        public ProjectRelatedEvent(string name)
        {
            Topic = "Project";
            Name = name;
            Source = "UI";
        }
    }
}
