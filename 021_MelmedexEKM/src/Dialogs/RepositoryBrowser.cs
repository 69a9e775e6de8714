using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.EKM.Dialogs
{
    #region BrowseRepositoryDialog
    /// <summary>
    /// Entry points used by the host to browse the repository and open a connection.
    /// </summary>
    public class RepositoryBrowser : UI.Interfaces.IRepositoryBrowser
    {
        #region IRepositoryBrowser Members

        /// <summary>
        /// Prompt file selection dialog. If the connection is not open yet, prompt the connect database dialog first.
        /// </summary>
        /// <param name="parent">Parent dialog, optional</param>
        /// <param name="filters">Filters</param>
        /// <param name="defaultFilterIndex">Default filter index, one-based</param>
        /// <param name="repositoryInfo">Repository information to select default folder, optional</param>
        /// <param name="selectedFileInfo">For returning browsed file information in XML format</param>
        public Melmedex.UI.Toolkit.DialogResult LaunchRepositoryBrowser(Melmedex.UI.Toolkit.Dialog parent, string filters, int defaultFilterIndex, string repositoryInfo, out string selectedFileInfo)
        {
            selectedFileInfo = string.Empty;

            // make sure connection is open
            if (!GuiUtility.ValidateAndShowConnectionDialog())
            {
                return UI.Toolkit.DialogResult.Cancel;
            }

            // Checked again because the connection dialog can return true while the connection is
            // still not open.
            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                return UI.Toolkit.DialogResult.Cancel;
            }

            // launch dialog
            BrowseRepositoryDialog.Instance.SetFileTypes(filters, defaultFilterIndex);

            // Note that this function can be called from any thread
            // which is not 'main thread'
            DialogResult result;

            if (null == UI.UIManager.Instance || null == UI.UIManager.Instance.MainWindow || null == UI.UIManager.Instance.MainWindow.Window)
            {
                result = BrowseRepositoryDialog.Instance.ShowDialog();
            }
            else
            {
                result = BrowseRepositoryDialog.Instance.ShowDialog(UI.UIManager.Instance.MainWindow.Window);
            }
            
            // parse selected file info and return in xml
            if (result == DialogResult.Ok)
            {
                RepositoryFile rf = new RepositoryFile();
                // FilePath is read only after Ok; on any other result selectedFileInfo stays
                // empty.
                rf.RepositoryPath = BrowseRepositoryDialog.Instance.FilePath;
                rf.Server = RepositoryModel.Instance.Server;
                rf.Workspace = RepositoryModel.Instance.Workspace;
                rf.IsLocal = false; // repository is always remote for now
                selectedFileInfo = rf.ToXmlString();
            }

            return result;
        }

        /// <summary>
        /// Connect to EKM repository
        /// </summary>
        /// <param name="parent">Window parent, can be null</param>
        /// <param name="repositoryInfo">The xml string of EKM repository server information</param>
        /// <param name="errorMessage">Report error out to addin</param>
        /// <returns>True for success; false otherwise</returns>
        public bool OpenRepositoryConnection(Dialog parent, string repositoryInfo, out string errorMessage)
        {
            // An empty repositoryInfo returns false with errorMessage still null; only unparsable
            // info sets a message.
            errorMessage = null;
            if (string.IsNullOrEmpty(repositoryInfo))
            {
                return false;
            }

            RepositoryFile rf = RepositoryFile.FromString(repositoryInfo);
            if (null == rf)
            {
                errorMessage = Message.Format("Invalid repository file info.");
                return false;
            }

            // errorMessage stays null on a failed connection; only the bool reports the failure.
            return GuiUtility.OpenConnection(rf.Server, rf.Workspace, parent);
        }

        #endregion
    }
    #endregion
}
