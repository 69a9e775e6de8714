// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's observers and mediators).
using System;
using System.Linq;
using Melmedex.Core.Events;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    /// <summary>A GUI transaction starts ("Start") or ends ("End"): its nesting level and the operation it runs for.</summary>
    public class GuiTransactionEvent : StandardEvent
    {
        public GuiTransactionEvent(string name, int transactionLevel, string source)
        {
            Name = name;
            Topic = "GuiTransaction";
            TransactionLevel = transactionLevel;
            Source = source;
        }

        public int TransactionLevel { get; private set; }
        public string Source { get; private set; }
    }

    /// <summary>Matches the changes of the active view (to or from the view, where one is given).</summary>
    public class ActiveViewChangedEventFilter : IEventFilter
    {
        private readonly View view;

        public ActiveViewChangedEventFilter() { }

        public ActiveViewChangedEventFilter(View view) { this.view = view; }

        public bool IsMatch(IEvent published)
        {
            ActiveViewChangedEvent changed = published as ActiveViewChangedEvent;
            return changed != null && (view == null || changed.OldView == view || changed.NewView == view);
        }
    }

    /// <summary>Matches the selection changes of a view that select objects of any of the types.</summary>
    public class UISelectionEventFilterMultiple : IEventFilter
    {
        private readonly View view;
        private readonly Type[] types;

        public UISelectionEventFilterMultiple(View view, Type[] types) { this.view = view; this.types = types; }

        public bool IsMatch(IEvent published)
        {
            UISelectionEvent selection = published as UISelectionEvent;
            return selection != null && (view == null || selection.View == view)
                && (selection.View == null || selection.View.Selected.Any(s => s != null && types.Any(t => t.IsInstanceOfType(s))));
        }
    }
}
