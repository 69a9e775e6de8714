// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Events;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    /// <summary>The workspace shows another workpage (layout).</summary>
    public partial class ActiveLayoutChangedEvent : StandardEvent
    {
        public ActiveLayoutChangedEvent(Workspace activeWorkspace, string newLayout)
        {
            Name = "LayoutChanged";
            ActiveWorkspace = activeWorkspace;
            NewLayout = newLayout;
        }

        public Workspace ActiveWorkspace { get; private set; }
        public string NewLayout { get; private set; }
    }

    /// <summary>Another tab of a workpage is shown.</summary>
    public partial class ActiveTabContextChangedEvent : StandardEvent
    {
        public ActiveTabContextChangedEvent(TabContext current, View view)
        {
            Name = "TabContextChanged";
            Current = current;
            View = view;
        }

        public TabContext Current { get; private set; }
        public View View { get; private set; }
    }

    public enum UISelectionChange
    {
        Clear,
        Replace,
        Add,
        Remove,
        Activated
    }

    /// <summary>The selection of a view changed.</summary>
    public partial class UISelectionEvent : StandardEvent
    {
        private readonly UISelectionChange change;

        public UISelectionEvent(View view, UISelectionChange change)
        {
            Name = "Selection Changed";
            Topic = "SELECTION";
            View = view;
            this.change = change;
        }

        public View View { get; private set; }

        public UISelectionChange GetChange<T>() { return change; }

        public UISelection<T> GetSelection<T>() { return new UISelection<T>(View.Selected.OfType<T>()); }
    }

    /// <summary>The cells (coordinates) of a view's containers changed.</summary>
    public partial class ViewCoordinateMapChangedEvent : StandardEvent
    {
        public ViewCoordinateMapChangedEvent(View view)
        {
            Name = "View Coordinate Map Changed";
            View = view;
        }

        public View View { get; private set; }
    }
}
