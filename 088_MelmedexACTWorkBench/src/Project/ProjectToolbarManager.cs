using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.WorkBench.Project
{
    /// <summary>
    /// The toolbars extensions create in the project (ApplicationAPI.ToolbarManager). Each one is a
    /// toolbar of the host named "ACT_TOOLBAR_&lt;name&gt;" (ProjectToolbar).
    /// </summary>
    internal class ProjectToolbarManager : IApplicationToolbarManager
    {
        private readonly List<IApplicationToolbar> _toolbars = new List<IApplicationToolbar>();

        public ReadOnlyCollection<IApplicationToolbar> Toolbars
        {
            get { return _toolbars.AsReadOnly(); }
        }

        public IApplicationToolbar CreateToolbar(string name, string caption, IExtension parentExtension)
        {
            var toolbar = new ProjectToolbar(name, caption, parentExtension);
            Melmedex.UI.UIManager.Instance.ToolbarManager.CreateToolBar(string.Format("ACT_TOOLBAR_{0}", name), caption);
            _toolbars.Add(toolbar);
            return toolbar;
        }

        public void RemoveToolbar(IApplicationToolbar toolbar)
        {
            // Removing the toolbar removes its entries (ProjectToolbar.Dispose) and the host's toolbar.
            ((ProjectToolbar)toolbar).Dispose();
            Melmedex.UI.UIManager.Instance.ToolbarManager.RemoveToolBar(string.Format("ACT_TOOLBAR_{0}", toolbar.Name));
            _toolbars.Remove(toolbar);
        }
    }
}
