// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public partial class View
    {
        /// <summary>A view registered under a name of its own (RegisterView), which it goes by.</summary>
        protected View(string viewName) : this()
        {
            givenName = viewName;
        }

        private string givenName;

        /// <summary>The control the view shows.</summary>
        public Melmedex.UI.Toolkit.Control Control { get; set; }

        /// <summary>The view's entry in the View menu.</summary>
        public virtual string ViewMenuText { get { return GetType().Name; } }

        /// <summary>The text of the view's tab.</summary>
        public virtual string TabText { get { return tabText ?? ViewMenuText; } set { tabText = value; } }

        private string tabText;

        /// <summary>Keeps what the view shows for the tab context it leaves.</summary>
        protected virtual void SaveForContext(IDictionary<string, object> data) { }

        /// <summary>Shows again what was kept for the tab context it returns to.</summary>
        protected virtual void RestoreContext(IDictionary<string, object> data) { }
    }
}
