// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.JobManager.Gui;

namespace Melmedex.JobManager
{
    public static partial class PortalAccessRegistry
    {
        public static PortalGuiActionsBase PortalGuiActions { get; private set; }

        public static void SetPortalGuiActions(PortalGuiActionsBase actions) { PortalGuiActions = actions; }
    }
}
