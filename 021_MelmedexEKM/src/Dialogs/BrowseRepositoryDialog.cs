using System.Collections.Generic;
using com.melmedex.ingress.connector.model;
using Melmedex.Core;
using Melmedex.EKM.Models;
using Melmedex.UI.Toolkit;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Allows users to browse EKM repositories.
    /// </summary>
    public class BrowseRepositoryDialog : Dialog
    {
        private const int MAXPULLDOWNITEMS = 8;
        private const int DIALOGWIDTH = 720;
        private const int LINEHEIGHT = 30;
        private const int MARGIN = 4;

        /// <summary>
        /// A single dialog is created lazily and reused for every open. FilePath is never cleared,
        /// so after a cancel it still holds the previous choice; check DialogResult before reading
        /// it.
        /// </summary>
        private static BrowseRepositoryDialog _instance;

        private TableLayoutPanel _dialogPanel;
        private RepositoryPanel _repositoryPanel;
        private Button _openButton;

        public static BrowseRepositoryDialog Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BrowseRepositoryDialog();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets the full path to the repository file that the user wants to open.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Constructor for the browse repository dialog.
        /// </summary>
        public BrowseRepositoryDialog()
        {
            Text = Core.Locale.Message.Format("Open from Repository");

            Width = DIALOGWIDTH;
            MinimizeBox = false;
            MaximizeBox = false;

            _dialogPanel = new TableLayoutPanel();
            SetControl(_dialogPanel);

            _dialogPanel.Columns.Add(TableLayoutSizeType.Percent, 100);

            Button button;

            // The height is 45 for the title and border area, plus the panel's height, plus
            // MARGIN. With a 400-pixel panel this gives 45 + 400 + 4 = 449.
            int height = LINEHEIGHT + 15;
            _dialogPanel.Rows.Add(TableLayoutSizeType.Percent, 100);

            _repositoryPanel = new RepositoryPanel(this);
            _repositoryPanel.FileOpened += repositoryPanel_FileOpened;
            height += _repositoryPanel.Height;
            _repositoryPanel.FileListHeader.Width = 336;

            // Rows.Count - 1 is 0 here, the row added just above. The margin row is added later so
            // that it stays below the panel.
            _dialogPanel.Controls.Add(_repositoryPanel, _dialogPanel.Rows.Count - 1, 0);

            int labelWidth = 80;

            TableLayoutPanel buttonTablePanel = _repositoryPanel.BottomPanel;

            // Without a bottom panel no buttons are added and _openButton stays null. Enter and
            // Escape still work.
            if (buttonTablePanel != null)
            {
                buttonTablePanel.Columns.Add(TableLayoutSizeType.Absolute, 8);
                buttonTablePanel.Columns.Add(TableLayoutSizeType.Absolute, labelWidth);

                // Open button //
                button = new Button(Core.Locale.Message.Format("Open"));
                button.Height = LINEHEIGHT - 6;
                // Columns.Count - 1 is the 80-wide column added above. Open goes in row 0 and
                // Cancel in row 1 of that column.
                buttonTablePanel.Controls.Add(button, 0, buttonTablePanel.Columns.Count - 1);
                button.Click += OpenButtonDelegate;
                _openButton = button;

                // Cancel button //
                button = new Button(Core.Locale.Message.Format("&Cancel"));
                button.Height = LINEHEIGHT - 6;
                buttonTablePanel.Controls.Add(button, 1, buttonTablePanel.Columns.Count - 1);
                button.Click += CancelButtonDelegate;
            }

            _dialogPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            height += MARGIN;

            Height = height;

            KeyDown += KeyDownDelegate;
        }

        /// <summary>
        /// Sets the names and extensions of the file types to display.
        /// </summary>
        /// <param name="filters">A pipe-delimited (|) list of name-extension pairs to display in the Files of type list box on the Browse Repository dialog.</param>
        /// <param name="defaultFilterIndex">The default filter in the Files of type list box on the Browse Repository dialog.</param>
        public void SetFileTypes(string filters, int defaultFilterIndex)
        {
            _repositoryPanel.SetFileTypes(filters, defaultFilterIndex);
        }

        /// <summary>
        /// Raises the OnShown event.
        /// </summary>
        /// <param name="args">Event args.</param>
        protected override void OnShown(EventArgs args)
        {
            // The title is rebuilt on each show so that it names the current connection.
            Text = Core.Locale.Message.Format("Open from Repository: ") + RepositoryModel.Instance.ConnectionName;
            base.OnShown(args);
        }

        /// <summary>
        /// Open button delegate.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">Event args.</param>
        private void OpenButtonDelegate(object sender, EventArgs args)
        {
            List<string> selectedFiles = _repositoryPanel.GetFiles();

            if (selectedFiles.Count <= 0)
            {
                // No file or folder selected //
                return;
            }

            // Only the first selected entry is used; any other selections are ignored.
            ModelObject fileObject = RepositoryModel.Instance.GetObject(selectedFiles[0]);

            // An entry missing from the repository leaves the dialog open with no message.
            if (fileObject == null)
            {
                // Selected item was not found in the repository //
                return;
            }

            if (fileObject.IsContainer())
            {
                // Selected item is a folder, jump into the folder //
                _repositoryPanel.SetRepositoryFolder(selectedFiles[0]);
            }
            else
            {
                // Selected item is a file, open the file //
                FilePath = selectedFiles[0];
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void repositoryPanel_FileOpened(object sender, TextEventArgs e)
        {
            // The path comes straight from the panel's event. Unlike the Open button, no
            // repository lookup or folder check is made here.
            FilePath = e.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel button delegate.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">Event args.</param>
        private void CancelButtonDelegate(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Key down delegate.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">Event args.</param>
        private void KeyDownDelegate(object sender, KeyEventArgs args)
        {
            if (args.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
            else if (args.KeyCode == Keys.Enter)
            {
                // Enter runs the same path as the Open button. The null sender and args are not
                // read there. On a folder, Enter steps into it and the dialog stays open.
                OpenButtonDelegate(null, null);
            }
        }
    }
}
