// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Events;

namespace Melmedex.UI.Views
{
    /// <summary>What changed in a view model (UPDATE: its content), and the model it came from.</summary>
    public partial class ViewModelEvent
    {
        public static readonly ViewModelEvent UPDATE = new ViewModelEvent("UPDATE", null);

        private ViewModelEvent(string kind, string source)
        {
            Kind = kind;
            Source = source;
        }

        /// <summary>An event of the kind, from the named source.</summary>
        public ViewModelEvent(ViewModelEvent kind, string source) : this(kind.Kind, source) { }

        public string Kind { get; private set; }
        public string Source { get; private set; }
    }

    /// <summary>What a view shows; the views that show it follow its notifications.</summary>
    public abstract partial class ViewModel : IEventObserver
    {
        public event EventHandler<ViewModelEventArgs> Changed;

        public virtual string Label { get; set; }

        /// <summary>Events of the GUI the model subscribed to (none are handled by default).</summary>
        public virtual void Receive(IEvent eventInformation) { }

        public void NotifyObservers(ViewModelEvent modelEvent)
        {
            if (Changed != null) Changed(this, new ViewModelEventArgs(modelEvent));
        }

        protected virtual void SaveForContext(View view, IDictionary<string, object> dict) { }

        protected virtual void RestoreContext(View view, IDictionary<string, object> dict) { }
    }

    public partial class ViewModelEventArgs : EventArgs
    {
        public ViewModelEventArgs(ViewModelEvent modelEvent) { Event = modelEvent; }

        public ViewModelEvent Event { get; private set; }
    }
}
