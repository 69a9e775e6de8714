// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
using System.Collections.Generic;

namespace Melmedex.UI.Workspaces
{
    public partial class TabContext
    {
        private readonly Dictionary<string, Dictionary<string, object>> persistedViewData = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>What a view of the tab kept of its state when the tab was last left (null: nothing kept).</summary>
        public Dictionary<string, object> GetPersistedViewData(string viewName)
        {
            Dictionary<string, object> data;
            return persistedViewData.TryGetValue(viewName, out data) ? data : null;
        }
    }
}
