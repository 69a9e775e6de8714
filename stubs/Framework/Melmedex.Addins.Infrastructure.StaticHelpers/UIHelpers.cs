// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Toolkit;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class UIHelpers
    {
        /// <summary>True where one of the containers needs a refresh, so the user is asked first.</summary>
        public static bool ShouldPromptUserToRefreshContainers(GuiOperationContext context, object owner, IEnumerable<DataContainerReference> containers)
        {
            return containers.Any(context.Project.IsModified);
        }

        /// <summary>Asks whether upstream data is to be refreshed first.</summary>
        public static bool PromptToRefreshUpstreamData()
        {
            return MessageBox.Show(null, "Upstream data has changed. Refresh it first?", "Refresh", MessageBoxType.Question, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }
    }
}
