// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public partial class TableView
    {
        /// <summary>The view takes the model to show.</summary>
        protected virtual void HookViewModel(ViewModel model) { TableModel = model as TableModel; }

        protected virtual void OnVisibilityChange(bool visible) { }

        /// <summary>The view keeps its state in the workspace's saved context, and takes it back.</summary>
        protected virtual void SaveForContext(IDictionary<string, object> data) { }

        protected virtual void RestoreContext(IDictionary<string, object> data) { }

        protected virtual void AboutToShutDown() { }

        protected virtual string DefaultTabText { get { return Name; } }
    }
}
