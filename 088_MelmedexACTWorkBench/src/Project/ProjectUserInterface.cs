using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI;

namespace Melmedex.ACT.WorkBench.Project
{
    /// <summary>
    /// The user interface an extension sees in the project (ExtAPI.UserInterface): the host's main
    /// window, the batch flag and the project's renderer. The project's toolbars are application
    /// toolbars (ProjectToolbarManager), none of them an extension toolbar of this interface.
    /// </summary>
    internal class ProjectUserInterface : IUserInterface
    {
        private readonly ProjectExtensionAPI _api;

        public ProjectUserInterface(ProjectExtensionAPI api)
        {
            _api = api;
        }

        public IntPtr MainHandle
        {
            get { return IntPtr.Zero; }
        }

        public object MainWindow
        {
            get { return UIManager.Instance == null ? null : UIManager.Instance.MainWindow; }
        }

        public ReadOnlyCollection<IToolbar> Toolbars
        {
            get { return new List<IToolbar>().AsReadOnly(); }
        }

        public INamedCollection<IToolbar> GetExtensionToolbars(IExtension extension)
        {
            return new NamedCollection<IToolbar>(new List<IToolbar>());
        }

        public bool IsBatchMode
        {
            get { return _api.ApplicationAPI.IsBatch; }
        }

        public IRenderer UIRenderer
        {
            get { return _api.ApplicationAPI.UIRenderer; }
        }

        public IProgressMonitor ProgressMonitor
        {
            get { return null; }
        }
    }
}
