// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    /// <summary>A view was drawn anew.</summary>
    public partial class ViewRefreshedEvent : StandardEvent
    {
        public ViewRefreshedEvent(View view) { View = view; Name = "View Refreshed"; }
        public View View { get; private set; }
    }

}
