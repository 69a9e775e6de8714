// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit.WindowManager;
using Melmedex.UI.Views;

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        private PaneBuilder panesBuilder;

        public PaneBuilder PanesBuilder { get { return panesBuilder ?? (panesBuilder = new PaneBuilder()); } }

        public PageManager PageManager { get; } = new PageManager();

        private View focused;

        /// <summary>The workspace's tabs.</summary>
        internal Melmedex.UI.Toolkit.TabControl2 Tabs { get; } = new Melmedex.UI.Toolkit.TabControl2();

        /// <summary>Gives the view the focus (it is the active view); null gives it back to the current tab's view.</summary>
        public void Focus(View view) { focused = view; }

        /// <summary>Puts a view in a pane of the workspace: the view joins the workspace's views and is set up there.</summary>
        public void AddViewToPane(Pane pane, View view)
        {
            view.Workspace = this;
            views[view.ViewName ?? view.Name] = view;
            view.InitializeInPane();
            var control = view.Control;
            if (control != null && !pane.Controls.Contains(control)) pane.Controls.Add(control);
        }

        /// <summary>The name of the layout shown last (ActivateLayout).</summary>
        public static string ActiveLayoutName { get; private set; }

        public static void ActivateLayout(string name, string source, string label) { ActivateLayout(name, source, label, null); }

        public static void ActivateLayout(string name, string source, string label, object context)
        {
            ActiveLayoutName = name;
            Default.Layout = name;
        }
    }

    public partial class TabContext
    {
        private Melmedex.UI.Toolkit.Tab2 tab;

        /// <summary>The tab that shows the context, one of its workspace's tabs.</summary>
        public Melmedex.UI.Toolkit.Tab2 Tab
        {
            get
            {
                if (tab != null) return tab;
                tab = new Melmedex.UI.Toolkit.Tab2(Label ?? AssociatedLayout) { ParentTabControl = Workspace.Tabs };
                Workspace.Tabs.Tabs.Add(tab);
                return tab;
            }
        }
    }

    /// <summary>The pages of a workspace and their toolbox pane.</summary>
    public partial class PageManager
    {
        public Pane ToolboxPane { get; } = new Pane("Toolbox");
    }
}
