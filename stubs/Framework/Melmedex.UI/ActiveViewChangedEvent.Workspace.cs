// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    public partial class ActiveViewChangedEvent
    {
        /// <summary>The workspace of the view that became active.</summary>
        public Workspace Workspace { get { return NewView != null ? NewView.Workspace : null; } }
    }
}
