// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class View
    {
        /// <summary>The name the view was registered under.</summary>
        public string ViewName { get { return viewName; } }

        /// <summary>The text of the view's tab.</summary>
        protected string _tabText;

        protected virtual string DefaultTabText { get { return _tabText ?? ViewName; } }

        /// <summary>Sets the view up once it is created; the stand-in draws nothing.</summary>
        protected virtual void Initialize() { }

        /// <summary>Runs the view's Initialize as its workspace puts it in a pane.</summary>
        internal void InitializeInPane() { Initialize(); }

        /// <summary>Sets the view up once it is put in its workspace.</summary>
        protected internal virtual void InitializeForWorkspace() { }
    }
}
