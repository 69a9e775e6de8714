// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        /// <summary>The custom data of that type attached to the workspace.</summary>
        public T GetCustomData<T>() { return GetCustomData<T>(null); }

        public static T GetCurrentCustomData<T>() { return GetCurrentCustomData<T>(null); }

        /// <summary>Hides a view of the workspace (its pane closes; the view stays).</summary>
        public void HideView(string name) { hiddenViews.Add(name); }
    }
}
