// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    public partial class ActiveTabContextChangedEvent
    {
        /// <summary>The tab that was active before.</summary>
        public TabContext Prior { get; set; }
    }
}
