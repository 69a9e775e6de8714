// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    /// <summary>The toolbars of the main window by name, each a control holding its buttons.</summary>
    public partial class ToolbarManager
    {
        private readonly Dictionary<string, Control> toolbars = new Dictionary<string, Control>();

        public Control CreateToolBar(string name, string caption)
        {
            Control toolbar = new Control(caption);
            toolbars[name] = toolbar;
            return toolbar;
        }

        /// <summary>The toolbar of that name; one that was never created is not found.</summary>
        public Control GetToolBar(string name)
        {
            return toolbars[name];
        }

        /// <summary>The toolbars the main window shows (the start clicks their buttons).</summary>
        public IEnumerable<Control> ToolBars { get { return toolbars.Values; } }

        public void RemoveToolBar(string name)
        {
            toolbars.Remove(name);
        }
    }
}
