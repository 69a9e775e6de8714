// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    public partial class GuiInformationContext
    {
        /// <summary>The workspace of the host's window, where the operation finds the views.</summary>
        public Workspace Workspace { get { return Workspace.Default; } }
    }
}
