// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI;

namespace Melmedex.JobManager.Gui
{
    /// <summary>What an add-in offers the job manager's portal in the GUI: create, open and manage its server connections.</summary>
    public abstract partial class PortalGuiActionsBase
    {
        /// <summary>The name of the connection created; null where none was.</summary>
        public abstract string CreateConnection(GuiOperationContext context);

        public abstract bool OpenConnection(string connectionName, bool isInteractive);

        /// <summary>The name of a connection created on the way; null where none was.</summary>
        public abstract string ManageConnections(GuiOperationContext context);
    }
}
