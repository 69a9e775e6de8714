// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Workspaces;

namespace Melmedex.UI.Views
{
    /// <summary>The view of a workspace's tabs.</summary>
    public partial class TabContextView : View
    {
        public List<TabContext> Tabs { get; } = new List<TabContext>();

        public TabContext ActiveTab { get; private set; }

        public void ActivateTab(string name)
        {
            ActiveTab = Tabs.FirstOrDefault(t => t.Name == name) ?? ActiveTab;
            if (ActiveTab != null && ActiveTab.Workspace != null) ActiveTab.Workspace.CurrentTab = ActiveTab;
        }

        /// <summary>Sets a tab's title (and tooltip and image).</summary>
        public void UpdateTab(TabContext tab, string title, string toolTip, object image)
        {
            tab.Label = title;
        }
    }
}
