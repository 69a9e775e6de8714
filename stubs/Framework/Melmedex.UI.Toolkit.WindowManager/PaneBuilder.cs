// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Toolkit.WindowManager
{
    /// <summary>Makes a workspace's panes and layouts; the framework's own panes are in Panes.</summary>
    public partial class PaneBuilder
    {
        public StandardPanes Panes { get; } = new StandardPanes();
        public Dictionary<string, Pane> CustomerPanes { get; } = new Dictionary<string, Pane>();
        public Dictionary<string, Layout> Layouts { get; } = new Dictionary<string, Layout>();

        /// <summary>The workspace's pane of that name, made on the first call; null once it exists (as the host's builder
        /// does, so that callers set a new pane up once).</summary>
        public Pane CreateCustomerPane(Melmedex.UI.Workspaces.Workspace workspace, string name)
        {
            if (CustomerPanes.ContainsKey(name)) return null;
            Pane pane = new Pane(name);
            CustomerPanes[name] = pane;
            return pane;
        }

        public Layout CreateNewLayout(string name, Pane main)
        {
            Layout layout = new Layout(name, main);
            Layouts[name] = layout;
            return layout;
        }
    }

    /// <summary>The framework's own panes.</summary>
    public partial class StandardPanes
    {
        public Pane Project { get; } = new Pane("Project");
        public Pane Progress { get; } = new Pane("Progress");
        public Pane Messages { get; } = new Pane("Messages");
        public Pane Toolbox { get; } = new Pane("Toolbox");
    }
}
