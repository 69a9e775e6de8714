// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    /// <summary>Another view of the workspace became the active one.</summary>
    public partial class ActiveViewChangedEvent : StandardEvent
    {
        public ActiveViewChangedEvent(View oldView, View newView)
        {
            Name = "ActiveViewChanged";
            OldView = oldView;
            NewView = newView;
        }

        public View OldView { get; private set; }
        public View NewView { get; private set; }
    }
}
