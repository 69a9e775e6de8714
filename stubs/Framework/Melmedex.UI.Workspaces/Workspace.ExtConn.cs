// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Views;

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        /// <summary>Shows the workpage, with the data view in it.</summary>
        public static void ActivateWorkpage(string name)
        {
            ActivateWorkpage(name, null, null);
            ((DataView)Default.GetView("Data")).Control.Visible = true;
        }
    }
}
