// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's tab observer).
namespace Melmedex.UI.Workspaces
{
    /// <summary>A tab (workpage) of the workspace was created.</summary>
    public class TabContextCreatedEvent : Melmedex.Core.Events.StandardEvent
    {
        public TabContextCreatedEvent(TabContext tab)
        {
            Name = "TabContextCreated";
            Tab = tab;
        }

        public TabContext Tab { get; private set; }
    }
}
