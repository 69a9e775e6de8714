// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Interfaces;

namespace Melmedex.UI.Standard
{
    /// <summary>The host's "Reset Workspace": the workspace goes back to its default layout.</summary>
    public partial class ResetWorkspace : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            (context.View.Workspace ?? Melmedex.UI.Workspaces.Workspace.Default).Reset();
        }
    }
}
