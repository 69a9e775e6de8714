// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's outline
// switches to the Charts view on a double click).
namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        /// <summary>Shows and makes active a view of the workspace; the start has one window, so the placement flags
        /// (018 passes false, false) change nothing.</summary>
        public void ActivateView(string name, bool floating, bool keepFocus)
        {
            ActivateView(name, true);
        }
    }
}
