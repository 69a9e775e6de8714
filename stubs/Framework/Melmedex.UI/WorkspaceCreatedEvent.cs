// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    /// <summary>The host's window has its workspace (after the add-ins are loaded); data "Workspace".</summary>
    public partial class WorkspaceCreatedEvent : StandardEvent
    {
        public WorkspaceCreatedEvent(Workspace workspace)
        {
            Name = "WorkspaceCreated";
            SetData("Workspace", workspace);
        }
    }
}
