// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        private static string activeWorkspace, activeView;

        /// <summary>The host's main window.</summary>
        public FrameWindow FrameWindow { get { return (FrameWindow)UIManager.Instance.MainWindow; } }

        /// <summary>The workspace (tab) shown, and the view in it that has the focus.</summary>
        public static string ActiveWorkspaceName { get { return activeWorkspace; } }
        public static string ActiveViewName { get { return activeView; } }

        public static void ActivateWorkspace(string name) { activeWorkspace = name; }

        /// <summary>Makes the view the active one, shown again where it was hidden.</summary>
        public static void ActivateView(string name)
        {
            activeView = name;
            Melmedex.UI.Views.View view = Default.GetView(name, true);
            if (view != null) view.Visible = true;
        }
    }
}
