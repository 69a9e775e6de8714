/*
 * Builds a modal dialog that gathers what to store in the repository and how: a target folder from
 * the embedded repository panel, either local paths or the current project's archive name, a
 * description, an access-control choice, a check-out flag and four alert flags. One shared
 * instance is created on first use and reused. Callers choose the mode with SetSaveProjectMode,
 * then call ShowDialog, which reloads the panel and refills fields from RepositoryModel. Browsing
 * fills Files and the read-only file box, and any change to that box or to the repository path
 * re-evaluates whether Save is enabled. Save writes the option and alert choices onto
 * RepositoryModel's settings and closes with OK.
 */
using Melmedex.Core;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.EKM.Dialogs
{
    public class SaveToEkmDialog : Dialog
    {
        /// <summary>
        /// Backing field for Instance; once set it is returned for the rest of the process, so
        /// control state such as Files and the option toggle carries over between showings unless
        /// SetSaveProjectMode resets it.
        /// </summary>
        private static SaveToEkmDialog _instance;

        /// <summary>
        /// Creates the dialog on first access and returns the same object afterwards.
        /// </summary>
        [Published(SupportLevel.Internal)]
        public static SaveToEkmDialog Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SaveToEkmDialog();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Layout sizes in pixels; LABELWIDTH adds up to 108.
        /// </summary>
        int DIALOGWIDTH = 960;
        int LINEHEIGHT = 30;
        int OPTIONPANELHEIGHT = 86;
        int LABELWIDTH = 69 + 39;
        int MARGIN = 4;

        /// <summary>
        /// True while _optionBox sits in the last row of _basePanel; ToggleOptionsPanel decides
        /// between adding and removing that row from this flag alone, so it must always match the
        /// layout.
        /// </summary>
        private bool _optionShowing = false;

        private TableLayoutPanel _basePanel;

        private EkmRepositoryPanel _repositoryPanel;

        private ComboBox _fileTypeBox;
        private TextBox _fileNameBox;
        private Button _browseButton;

        private Button _optionsButton;
        private TextBox _descriptionBox;
        private Label _optionsLabel;
        private TableLayoutPanel _optionBox;
        private ComboBox _accessOptionBox;
        /// <summary>
        /// Keyed by option name and read through ArchiveOptionCheckBox, which returns null for
        /// names not in the map.
        /// </summary>
        private Dictionary<string, CheckBox> _archiveOptionCheckBoxes = new Dictionary<string, CheckBox>();
        private CheckBox _checkOutBox;
        private Dictionary<string, CheckBox> _alertCheckBoxes = new Dictionary<string, CheckBox>();
        private Button _saveButton;
        private CheckBox _checkModified;
        private CheckBox _checkDownloaded;
        private CheckBox _checkInOut;
        private CheckBox _checkLifeCycle;

        /// <summary>
        /// Fetched once per instance from the add-in image table; the up arrow marks the options as
        /// shown and the down arrow marks them as hidden.
        /// </summary>
        private Image _arrowUp = Addin.Images["arrowButtonUp"] as Melmedex.UI.Toolkit.Image;
        private Image _arrowDown = Addin.Images["arrowButtonDown"] as Melmedex.UI.Toolkit.Image;

        private string _title;

        public SaveToEkmDialog()
        {
            _title = Message.Format("Save to Repository");
            Text = _title;
            Width = DIALOGWIDTH;
			MinimizeBox = false;
            MaximizeBox = false;

            _basePanel = new TableLayoutPanel();
            SetControl(_basePanel);
            _basePanel.Columns.Add(TableLayoutSizeType.Percent, 100);

            // Running total of the dialog height, starting at 30 + 15 = 45 and growing with each
            // fixed row added below.
            int height = LINEHEIGHT + (LINEHEIGHT / 2);

            SizeF size = Graphics.MeasureStringWithNonspecificGraphics("Save tooo", Font);
            SizeF size2 = Graphics.MeasureStringWithNonspecificGraphics("Save as type:", Font);
            int labelWidth = (int)size.Width;
            // Label column width is the measured text width plus a quarter, so a 80-pixel
            // measurement gives a 100-pixel column shared by the three label rows.
            int labelWidth2 = (int)(size2.Width * 1.25);

            // Upload To:
            _basePanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            _repositoryPanel = new EkmRepositoryPanel(this, true, false);
            height += _repositoryPanel.Height;
            // Header width is 960 - 256 - 80 - 48 = 576 pixels.
            _repositoryPanel.FileListHeader.Width = DIALOGWIDTH - 256 - 80 - 48;
            _repositoryPanel.RepositoryPathChanged += new EventHandler(repositoryPanel_RepositoryPathChanged);
            // Controls.Add takes the row before the column, as the calls on the single-column base
            // panel show; the repository panel fills the only percent-sized row and so takes the
            // spare height.
            _basePanel.Controls.Add(_repositoryPanel, _basePanel.Rows.Count-1, 0);

            //Margin
            _basePanel.Rows.Add(TableLayoutSizeType.Constant, MARGIN);

            // Save As File Type:
            TableLayoutPanel fileTypeLine = new TableLayoutPanel();
            fileTypeLine.Rows.Add(TableLayoutSizeType.Percent, 100);
            fileTypeLine.Columns.Add(TableLayoutSizeType.Constant, labelWidth2);

            Label fileTypeLabel = new Label(Message.Format("File Type:"));
            fileTypeLabel.Alignment = Alignment.TopRight;
            fileTypeLine.Controls.Add(fileTypeLabel, 0, fileTypeLine.Columns.Count - 1);

            fileTypeLine.Columns.Add(TableLayoutSizeType.Percent, 100);
            _fileTypeBox = new ComboBox();
            fileTypeLine.Controls.Add(_fileTypeBox, 0, fileTypeLine.Columns.Count - 1);

            _basePanel.Rows.Add(TableLayoutSizeType.Constant, LINEHEIGHT);
            _basePanel.Controls.Add(fileTypeLine, _basePanel.Rows.Count - 1, 0);
            height += LINEHEIGHT;

            // Save as File Name:
            TableLayoutPanel fileNameLine = new TableLayoutPanel();
            fileNameLine.Rows.Add(TableLayoutSizeType.Percent, 100);
            fileNameLine.Columns.Add(TableLayoutSizeType.Constant, labelWidth2);

            Label fileNameLabel = new Label(Message.Format("File(s):"));
            fileNameLabel.Alignment = Alignment.TopRight;
            fileNameLine.Controls.Add(fileNameLabel, 0, fileNameLine.Columns.Count - 1);

            fileNameLine.Columns.Add(TableLayoutSizeType.Percent, 100);
            _fileNameBox = new TextBox();
            // The box cannot be typed into; its text comes only from Browse or from project mode,
            // and each change re-runs UpdateSaveButton.
            _fileNameBox.Enabled = false;
            _fileNameBox.TextChanged += new TextBoxTextChangedEventDelegate(fileNameBox_TextChanged);
            fileNameLine.Controls.Add(_fileNameBox, 0, fileNameLine.Columns.Count - 1);

            _browseButton = new Button("Browse...");
            _browseButton.Click += new EventDelegate(BrowseButton_Clicked);
            _browseButton.Enabled = false;
            // The browse button gets a fixed 80-pixel third column, and the text box in the
            // percent column takes the width left over.
            fileNameLine.Columns.Add(TableLayoutSizeType.Constant, 80);
            fileNameLine.Controls.Add(_browseButton, 0, fileNameLine.Columns.Count - 1);

            _basePanel.Rows.Add(TableLayoutSizeType.Constant, LINEHEIGHT);
            _basePanel.Controls.Add(fileNameLine, _basePanel.Rows.Count - 1, 0);
            height += LINEHEIGHT;

            // Save as Description:
            TableLayoutPanel descriptionLine = new TableLayoutPanel();
            descriptionLine.Rows.Add(TableLayoutSizeType.Percent, 100);
            descriptionLine.Columns.Add(TableLayoutSizeType.Constant, labelWidth2);

            Label descriptionLabel = new Label(Message.Format("Description:"));
            descriptionLabel.Alignment = Alignment.TopRight;
            descriptionLine.Controls.Add(descriptionLabel, 0, 0);

            descriptionLine.Columns.Add(TableLayoutSizeType.Percent, 100);
            _descriptionBox = new TextBox();
            descriptionLine.Controls.Add(_descriptionBox, 0, 1);

            _basePanel.Rows.Add(TableLayoutSizeType.Constant, LINEHEIGHT);
            _basePanel.Controls.Add(descriptionLine, _basePanel.Rows.Count - 1, 0);
            height += LINEHEIGHT;

            //Margin
            _basePanel.Rows.Add(TableLayoutSizeType.Constant, MARGIN);
            height += MARGIN;

            // Save and Close options
            _basePanel.Rows.Add(TableLayoutSizeType.Constant, LINEHEIGHT);
            TableLayoutPanel box2 = new TableLayoutPanel();
            box2.Columns.Add(TableLayoutSizeType.Percent, 100);
            box2.Rows.Add(TableLayoutSizeType.Percent, 100);
            _basePanel.Controls.Add(box2, _basePanel.Rows.Count - 1, 0);
            height += LINEHEIGHT;

            TableLayoutPanel showOption = new TableLayoutPanel();
            box2.Controls.Add(showOption, box2.Rows.Count - 1, 0);
            showOption.Rows.Add(TableLayoutSizeType.Percent, 100);
            showOption.Columns.Add(TableLayoutSizeType.Constant, LINEHEIGHT);
            // Starts with the up arrow; ToggleOptionsPanel sets the arrow and label text from then
            // on.
            _optionsButton = new Button(_arrowUp);
            _optionsButton.Click += new EventDelegate(ShowOptionButtonDelegate);
            showOption.Controls.Add(_optionsButton, 0, showOption.Columns.Count - 1);

            showOption.Columns.Add(TableLayoutSizeType.Constant, LABELWIDTH + 20);
            _optionsLabel = new Label(Message.Format("Hide options"));
            _optionsLabel.Alignment = Alignment.Left;
            showOption.Controls.Add(_optionsLabel, 0, showOption.Columns.Count - 1);
            showOption.Columns.Add(TableLayoutSizeType.Percent, 100);
            // Save As Button:
            showOption.Columns.Add(TableLayoutSizeType.Constant, 80);
            Button button = new Button(Message.Format("Save"));
            showOption.Controls.Add(button, 0, showOption.Columns.Count - 1);
            button.Click += new EventDelegate(SaveButtonDelegate);
            button.KeyDown += new KeyEventDelegate(KeyDownDelegate);
            _saveButton = button;
            // Setting AcceptButton binds the dialog's default action to Save, so that action
            // follows Save's enabled state.
            AcceptButton = _saveButton;

            // Close button
            showOption.Columns.Add(TableLayoutSizeType.Constant, 80);
            button = new Button(Message.Format("&Cancel"));
            showOption.Controls.Add(button, 0, showOption.Columns.Count - 1);
            button.Click += new EventDelegate(CancelButtonDelegate);
            button.KeyDown += new KeyEventDelegate(KeyDownDelegate);
            CancelButton = button;

            //Margin
            _basePanel.Rows.Add(TableLayoutSizeType.Constant, MARGIN);
            height += MARGIN;

            _optionBox = new TableLayoutPanel();

            // Option grid columns are 32 px indent, 26 % for access control, 64 px gap, 16 % and
            // 34 % for the alert boxes.
            _optionBox.Columns.Add(TableLayoutSizeType.Constant, MARGIN * 8);
            _optionBox.Columns.Add(TableLayoutSizeType.Percent, 26);
            Label optionboxlabel1 = new Label(Message.Format("Access control:"));
            _optionBox.Controls.Add(optionboxlabel1, 0, _optionBox.Columns.Count - 1);

            _optionBox.Columns.Add(TableLayoutSizeType.Constant, 54 + 10);
            _optionBox.Columns.Add(TableLayoutSizeType.Percent, 16);
            Label optionboxlabel2 = new Label(Message.Format("Alert on:"));
            _optionBox.Controls.Add(optionboxlabel2, 0, _optionBox.Columns.Count - 1);

            _optionBox.Columns.Add(TableLayoutSizeType.Percent, 34);
            _accessOptionBox = new ComboBox();
            // The combo box sits in row 1, column 1, under the "Access control:" label, with the
            // check-out box below it in row 2.
            _optionBox.Controls.Add(_accessOptionBox, 1, 1);
            // Item order matters: SaveButtonDelegate casts the selected index straight to
            // AccessControlOption, and accessOptionBox_SelectionChanged treats index 2 as version
            // control.
            _accessOptionBox.AddItem(RepositorySetting.DefaultPermissionText);
            _accessOptionBox.AddItem(RepositorySetting.ExclusiveControlText);
            _accessOptionBox.AddItem(RepositorySetting.VersionControlText);
            _accessOptionBox.SelectionChanged += new ComboBoxSelectionChangedEventDelegate(accessOptionBox_SelectionChanged);

            _checkOutBox = new CheckBox(Message.Format("Check out"));
            _checkOutBox.ToolTipText = Message.Format("The project will be placed under version control. If you check it out, no other user can modify this project.");
            _optionBox.Controls.Add(_checkOutBox, 2, 1);
            _checkModified = new CheckBox(RepositoryAlertSetting.Modified);
            _checkDownloaded = new CheckBox(RepositoryAlertSetting.Downloaded);
            _checkInOut = new CheckBox(RepositoryAlertSetting.Versioned);
            _checkLifeCycle = new CheckBox(RepositoryAlertSetting.LifeCycleChanged);
            int checkBoxCount = 0;
            // Because Controls.Add takes the row first, columnIndex here picks the row and
            // rowIndex the column: Modified goes to row 1 column 3, Downloaded to row 2 column 3,
            // then after two boxes the counters move on so Versioned lands at row 1 column 4 and
            // LifeCycleChanged at row 2 column 4.
            int rowIndex = 3;
            int columnIndex = 1;
            CheckBox[] checkBoxes = { _checkModified, _checkDownloaded, _checkInOut, _checkLifeCycle };
            foreach (CheckBox checkBox in checkBoxes)
            {
                _optionBox.Controls.Add(checkBox, columnIndex, rowIndex);
                checkBoxCount++;
                columnIndex++;
                if (checkBoxCount % 2 == 0)
                {
                    rowIndex++;
                    columnIndex = 1;
                }
            }

            // Enter pressed on the dialog runs the Save handler, but only while Save is enabled.
            KeyDown += new KeyEventDelegate(EnterKeyDownDelegagte);

            // With a repository panel of height P the total is 45 + P + 3 × 30 + 4 + 30 + 4 = 173
            // + P before the options row.
            Height = height;

            // _optionShowing is still false, so this first call adds the options row and grows the
            // height by 86; SetSaveProjectMode(false) removes it again.
            ToggleOptionsPanel();

            Files = new List<string>();

            _accessOptionBox.SelectedIndex = 0;
            // The repository panel lists every file type, whatever the mode.
            _repositoryPanel.SetFileTypes("All Files (*.*)|*.*", 0);
        }

        /// <summary>
        /// Rebuilds the file-type list and enables or disables controls for the chosen mode. In
        /// project mode the single fixed entry names the current project, Browse is off and the
        /// options are shown. In file mode the entries are files (index 0) and folder (index 1),
        /// the options are hidden and their button is disabled. Each toggle call is guarded by
        /// _optionShowing so the options row is added or removed at most once.
        /// </summary>
        public void SetSaveProjectMode(bool saveProject)
        {
            _fileTypeBox.Clear();
            if (saveProject)
            {
                _fileTypeBox.AddItem(Message.Format("Current Workbench Project"));
                _fileTypeBox.Enabled = false;
                _browseButton.Enabled = false;
                _optionsButton.Enabled = true;
                // The box shows the project's name with the project-archive extension appended;
                // this text change also re-runs UpdateSaveButton.
                _fileNameBox.Text = ((IExecutionContext)Core.Commands.CurrentContext.AsQueryContext).Project.FileManager.ProjectName + FileTypesContainer.ProjectArchive_FileType_Extension;
                if (!_optionShowing)
                {
                    ToggleOptionsPanel();
                }
            }
            else
            {
                _fileTypeBox.AddItem(Message.Format("Selected File(s)"));
                _fileTypeBox.AddItem(Message.Format("Selected Folder"));
                _fileTypeBox.Enabled = true;
                _browseButton.Enabled = true;
                _optionsButton.Enabled = false;
                _fileNameBox.Text = string.Empty;
                if (_optionShowing)
                {
                    ToggleOptionsPanel();
                }
            }
            // Files is emptied in both modes, so in project mode it stays empty and only the file
            // box carries the archive name.
            Files.Clear();
            _fileTypeBox.SelectedIndex = 0;
            _accessOptionBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Index of the chosen file-type entry; its meaning depends on the mode set by
        /// SetSaveProjectMode.
        /// </summary>
        internal int FileType
        {
            get
            {
                return _fileTypeBox.SelectedIndex;
            }
        }

        /// <summary>
        /// list of file paths to be exchanged.
        /// </summary>
        internal List<string> Files
        {
            get;
            private set;
        }

        /// <summary>
        /// Folder currently chosen in the repository panel, as the panel reports it.
        /// </summary>
        public string RepositoryFolder
        {
            get
            {
                return _repositoryPanel.RepositoryFolder;
            }
        }

        /// <summary>
        /// Index 0 opens a multi-select file picker and index 1 a folder picker; cancelling either
        /// returns early and leaves Files and the text box as they were.
        /// </summary>
        private void BrowseButton_Clicked(object sender, EventArgs args)
        {
            if (_fileTypeBox.SelectedIndex == 0)
            {
                string[] filePaths;
                int selectedFilter;
                string fileSelectFilter = "All files (*.*)|*.*";
                if (FileDialog.ShowOpenFilesDialog(this, string.Empty, fileSelectFilter, 0, out filePaths, out selectedFilter) != DialogResult.OK)
                {
                    return;
                }

                // Files is replaced, not appended to, once the user confirms a new selection.
                Files.Clear();
                StringBuilder sb = new StringBuilder();
                foreach (string p in filePaths)
                {
                    Files.Add(p);
                    // Each path is quoted and followed by a space, so picking C:\a.txt and
                    // C:\b.txt displays "C:\a.txt" "C:\b.txt" with a trailing space.
                    sb.Append("\"" + p + "\" ");
                }
                _fileNameBox.Text = sb.ToString();
            }
            else if (_fileTypeBox.SelectedIndex == 1)
            {
                string folderPath;
                // The folder picker is shown with a null owner, unlike the file picker, which is
                // owned by this dialog.
                if (FolderBrowserDialog.ShowFolderBrowserDialog(null, string.Empty, out folderPath) != DialogResult.OK)
                {
                    return;
                }

                _fileNameBox.Text = folderPath;
                Files.Clear();
                Files.Add(folderPath);
            }
        }

        /// <summary>
        /// Puts the connection name into the title and reloads description and alert flags from
        /// RepositoryModel's current settings before each showing.
        /// </summary>
        private void RefillDialog()
        {
            Text = _title + " " + RepositoryModel.Instance.ConnectionName;

            RepositorySetting current = RepositoryModel.Instance.Setting;

            if (_descriptionBox != null)
            {
                _descriptionBox.Text = current.Description;
            }

            // Access control always restarts at the default entry; it is not read back from the
            // stored setting.
            _accessOptionBox.SelectedIndex = 0;

            RepositoryAlertSetting alert = RepositoryModel.Instance.AlertSetting;
            _checkModified.IsChecked = alert.GetReceiveModifiedAlerts();
            _checkDownloaded.IsChecked = alert.GetReceiveDownloadAlerts();
            _checkInOut.IsChecked = alert.GetReceiveVersionControlAlerts();
            _checkLifeCycle.IsChecked = alert.GetReceiveLifecycleAlerts();
        }

        /// <summary>
        /// Returns the archive-option check box registered under name, or null when there is none.
        /// </summary>
        private CheckBox ArchiveOptionCheckBox(string name)
        {
            CheckBox check;
            if (_archiveOptionCheckBoxes.TryGetValue(name, out check))
            {
                return check;
            }
            return null;
        }

        /// <summary>
        /// Refreshes the repository panel and refills fields first, so each showing reflects the
        /// model's current state.
        /// </summary>
        public DialogResult ShowDialog()
        {
            _repositoryPanel.Refresh();
            RefillDialog();
            // The dialog is owned by the main frame window when one exists; otherwise it is shown
            // without an owner.
            if (UIManager.Instance != null && UIManager.Instance.MainWindow != null && (UIManager.Instance.MainWindow as FrameWindow).Window != null)
            {
                return base.ShowDialog((UIManager.Instance.MainWindow as FrameWindow).Window);
            }
            else
            {
                return base.ShowDialog();
            }
        }

        private void repositoryPanel_RepositoryPathChanged(object sender, System.EventArgs e)
        {
            UpdateSaveButton();
        }
        
        private void fileNameBox_TextChanged(object sender, TextBoxTextChangedEventArgs args)
        {
            UpdateSaveButton();
        }

        /// <summary>
        /// Save is enabled only when a repository folder other than the root "/" is chosen and the
        /// file box has text; for example, folder "/" with files selected leaves Save disabled.
        /// </summary>
        private void UpdateSaveButton()
        {
            string path = _repositoryPanel.RepositoryFolder;
            _saveButton.Enabled = (!string.IsNullOrEmpty(path) && path != "/" && !string.IsNullOrEmpty(_fileNameBox.Text));
        }

        /// <summary>
        /// Records the chosen options on the shared RepositoryModel settings and closes with OK; it
        /// uploads nothing itself, so the caller reads Files, FileType and RepositoryFolder
        /// afterwards.
        /// </summary>
        private void SaveButtonDelegate(object sender, EventArgs args)
        {
            string path = _repositoryPanel.RepositoryFolder;
            if (path.Contains("\\"))
            {
                path = path.Replace("\\", "/");
            }

            // Save custom options
            RepositorySetting current = RepositoryModel.Instance.Setting;
            if (_descriptionBox != null)
            {
                current.Description = _descriptionBox.Text;
            }
            if (_checkOutBox != null)
            {
                current.CheckedOut = _checkOutBox.IsChecked;
            }
            if ( _accessOptionBox != null )
            {
                // The cast relies on the combo's item order matching AccessControlOption's values.
                current.AccessControl = (AccessControlOption) _accessOptionBox.SelectedIndex;
            }
            // All four alert flags are written every time, including ones disabled by the
            // access-control choice.
            RepositoryModel.Instance.AlertSetting.SetReceiveModifiedAlerts(_checkModified.IsChecked);
            RepositoryModel.Instance.AlertSetting.SetReceiveDownloadAlerts(_checkDownloaded.IsChecked);
            RepositoryModel.Instance.AlertSetting.SetReceiveVersionControlAlerts(_checkInOut.IsChecked);
            RepositoryModel.Instance.AlertSetting.SetReceiveLifecycleAlerts(_checkLifeCycle.IsChecked);

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelButtonDelegate(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ShowOptionButtonDelegate(object sender, EventArgs args)
        {
            ToggleOptionsPanel();
        }

        /// <summary>
        /// Adds or removes the options row at the bottom of _basePanel and moves the dialog height
        /// by 86 pixels to match, updating the arrow image and label text.
        /// </summary>
        private void ToggleOptionsPanel()
        {
            if (_optionShowing)
            {
                _basePanel.Controls.Remove(_optionBox);
                // Removing the last row works only because the options row is always the last row
                // added to _basePanel.
                _basePanel.Rows.RemoveAt(_basePanel.Rows.Count - 1);
                _optionsButton.Image = _arrowDown;
                _optionsLabel.Text = Message.Format("Show Options");
                Height = Height - OPTIONPANELHEIGHT;
                _optionShowing = false;
            }
            else
            {
                _basePanel.Rows.Add(TableLayoutSizeType.Constant, OPTIONPANELHEIGHT);
                _basePanel.Controls.Add(_optionBox, _basePanel.Rows.Count - 1, 0);
                _optionBox.Visible = true;
                _optionsButton.Image = _arrowUp;
                _optionsLabel.Text = Message.Format("Hide Options");
                Height = Height + OPTIONPANELHEIGHT;
                _optionShowing = true;
            }
        }

        private void accessOptionBox_SelectionChanged(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // Versioned and LifeCycleChanged alerts can only be ticked when the third access
            // entry, version control, is selected; any other choice disables both.
            this._checkLifeCycle.Enabled = this._checkInOut.Enabled = (args.Index == 2);
        }

        private void KeyDownDelegate(object sender, KeyEventArgs args)
        {
            // Escape on either button sets the result to Cancel, the same result
            // CancelButtonDelegate gives.
            if (args.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void EnterKeyDownDelegagte(object sender, KeyEventArgs args)
        {
            // Passing null sender and args is fine because SaveButtonDelegate reads neither.
            if (args.KeyCode == Keys.Return && _saveButton.Enabled)
            {
                SaveButtonDelegate(null, null);
            }
        }
    }
}
