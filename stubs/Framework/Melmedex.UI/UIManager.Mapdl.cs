// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        /// <summary>The GUI's events (selection, layout, tabs), for the observers the add-ins subscribe: the session's.</summary>
        public UIEventManager EventManager { get { return Melmedex.Core.Framework.Session.Current.Own<UIEventManager>(); } }

        public object ActiveWindow { get { return MainWindow; } }

        public IEnumerable<Workspace> AllWorkspaces { get { return new[] { Workspace.Default }; } }

        public Workspace GetActiveWorkspace() { return Workspace.Default; }
    }
}

namespace Melmedex.UI
{
    /// <summary>The GUI's event manager (the framework's event manager, under the name GUI code gives it).</summary>
    public partial class UIEventManager : EventManager
    {
    }
}
