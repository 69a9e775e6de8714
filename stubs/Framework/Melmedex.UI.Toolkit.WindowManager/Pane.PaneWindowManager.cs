// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
using Melmedex.UI.Views;

namespace Melmedex.UI.Toolkit.WindowManager
{
    public partial class Pane
    {
        /// <summary>The view the pane shows, where the workspace gave the pane for a view.</summary>
        internal View View { get; set; }

        public PaneWindowManager WindowManager { get; } = new PaneWindowManager();
    }

    /// <summary>Shows and hides panes (nothing is drawn): showing a pane shows its view.</summary>
    public partial class PaneWindowManager
    {
        public void Show(Pane pane)
        {
            if (pane.View == null) return;
            pane.View.Visible = true;
            if (pane.View.Workspace != null) pane.View.Workspace.UnhideView(pane.View.Name);
        }
    }
}

namespace Melmedex.UI.Workspaces
{
    using Melmedex.UI.Toolkit.WindowManager;

    public partial class Workspace
    {
        /// <summary>The pane of one of the workspace's views (null for a view of another workspace).</summary>
        public Pane GetPane(View view)
        {
            return view != null && ReferenceEquals(view.Workspace, this) ? new Pane(view.Name) { View = view } : null;
        }
    }
}
