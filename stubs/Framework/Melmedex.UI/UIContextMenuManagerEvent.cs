// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    /// <summary>Raised by the GUI about the context menu ("Context Menu Shown"), for the view it shows in.</summary>
    public partial class UIContextMenuManagerEvent : StandardEvent
    {
        public UIContextMenuManagerEvent(string name, View view)
        {
            Name = name;
            View = view;
        }

        public View View { get; private set; }
    }
}
