// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    public static partial class ViewHelper
    {
        /// <summary>The views of that name in every workspace (the start has one workspace).</summary>
        public static IEnumerable<View> GetAllViews(string name)
        {
            View view = Workspace.Default.GetView(name, true);
            if (view != null) yield return view;
        }
    }
}
