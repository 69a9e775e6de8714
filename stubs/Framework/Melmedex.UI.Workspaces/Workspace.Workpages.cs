// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        public static void CreateWorkpage(Workspace workspace, string name, List<string> viewNames)
        {
            CreateWorkpage(name, viewNames);
        }

        public static void ActivateWorkpage(Workspace workspace, string name, object source, string sourceType)
        {
            ActivateWorkpage(name, source, sourceType);
        }
    }

    /// <summary>A tab of a workpage is about to close.</summary>
    public partial class TabContextAboutToCloseEvent : Melmedex.Core.Events.StandardEvent
    {
        public TabContextAboutToCloseEvent(TabContext tab)
        {
            Name = "TabContextClolsed";
            Tab = tab;
        }

        public TabContext Tab { get; private set; }
    }
}
