using System;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.DesignXplorer.RomViewer.DataModel;
using Melmedex.DesignXplorer.RomViewer.UI;
using Melmedex.DesignXplorer.RomViewer.Utils;

namespace Melmedex.DesignXplorer.RomViewer
{
    /// <summary>
    /// The controller of the ROMViewer application: the custom-application host creates it, as the
    /// extension's class, with the extension's API and the application, and every other controller
    /// reaches the panel, the data model and the project commands through it.
    /// </summary>
    public class ApplicationController
    {
        private readonly Application _application;
        private SimPropertyFactory _simPropertyFactory;
        private bool _modified;

        public ApplicationController(ICustomAppExtAPI api, Application application)
        {
            _application = application;
        }

        public Application Application { get { return _application; } }

        public ICustomAppExtAPI Api
        {
            get { return (ICustomAppExtAPI)_application.GetExtensionApi(_application.Extension); }
        }

        public MainPanelController MainPanelController { get; set; }

        public DataModelController DataModelController { get; private set; }

        public bool IsUIInitialized { get; set; }

        public bool IsModified { get { return _modified; } }

        public string ImagesDirectory
        {
            get { return Path.Combine(_application.Extension.InstallDir, Constants.ImageDirectory); }
        }

        public UIRenderer UIRenderer
        {
            get { return _application.MainContainer == null ? null : ((UIContainer)_application.MainContainer).Renderer as UIRenderer; }
        }

        internal SimPropertyFactory SimPropertyFactory
        {
            get { return _simPropertyFactory ?? (_simPropertyFactory = new SimPropertyFactory(_application)); }
        }

        /// <summary>
        /// Host callback: a new or opened project starts a data model controller over the "ROMModel"
        /// data model; a saved analysis is resumed.
        /// </summary>
        public void onprojectloaded(Application application)
        {
            if (DataModelController != null) DataModelController.Dispose();
            DataModelController = new DataModelController(Api, _application.GetDataModelByName(Constants.AppDataModelName));
            DataModelController.Resume();
            // Started on a ROM folder (the ROM Builder cell's "Open in ROM Viewer": -romfolder <folder>, handed on by
            // the launcher), a new project opens that folder's ROM on the folder's mesh file.
            int romFolder = _application.Args == null ? -1 : _application.Args.IndexOf("-romfolder");
            if (DataModelController.AnalysisController == null && romFolder >= 0 && romFolder + 1 < _application.Args.Count)
            {
                string folder = _application.Args[romFolder + 1];
                DataModelController.CreateAnalysis(folder, Directory.EnumerateFiles(folder)
                    .FirstOrDefault(file => Constants.AppSupportedMeshFile.Contains(Path.GetExtension(file))));
            }
            _modified = false;
        }

        /// <summary>Host callback: the history is written into the data model before saving.</summary>
        public void onbeforesave(Application application)
        {
            if (DataModelController != null) DataModelController.Save();
        }

        public void NotifyModification()
        {
            _modified = true;
        }

        /// <summary>
        /// Runs the call at once when nothing is unsaved (or no UI asks); otherwise asks first and
        /// runs it unless the user cancels.
        /// </summary>
        public void ManageUnsavedModificationsBeforeCall(Action call)
        {
            if (!_modified || !IsUIInitialized || MainPanelController == null)
            {
                call();
                return;
            }

            EventHandler<DelayedCallEventArgs> handler = null;
            handler = (sender, e) =>
            {
                MainPanelController.UserAcknowledgedUnsavedModifications -= handler;
                if (!e.CancelDelayedCall) call();
            };
            MainPanelController.UserAcknowledgedUnsavedModifications += handler;
            MainPanelController.QueueShowUnsavedModificationsDialog();
        }

        public void StarNewProject()
        {
            _application.StartNewProject();
        }

        public void OpenProject()
        {
            string path = AskProjectFile(false);
            if (path != null) OpenProject(path);
        }

        public void OpenProject(string path)
        {
            _application.OpenProject(path);
        }

        public void SaveProject()
        {
            string path = _application.CurrentProject ?? AskProjectFile(true);
            if (path != null) SaveProject(path);
        }

        public void SaveProject(string path)
        {
            _application.SaveProject(path);
            _modified = false;
        }

        public void DisplayErrorMessage(string message)
        {
            Log.WriteError(message);
        }

        private string AskProjectFile(bool save)
        {
            string path = null;
            System.Windows.Forms.FileDialog dialog = save
                ? (System.Windows.Forms.FileDialog)new System.Windows.Forms.SaveFileDialog()
                : new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = Constants.RomViewerFileFilter;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) path = dialog.FileName;
            dialog.Dispose();
            return path;
        }
    }
}
