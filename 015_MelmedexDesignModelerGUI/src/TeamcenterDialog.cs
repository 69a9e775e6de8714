/*
 * Presents a modal dialog that collects Teamcenter login, item, dataset and archive options, packs
 * the open project into an archive and hands that archive to a SaveProjectArchiveToTeamcenter
 * command that runs asynchronously. The constructor builds the controls and stores the optional
 * connection strings. OnShown then calls InitializeData, which parses those strings, reads the
 * installation configuration and restores saved values from the registry. StartDelegate validates
 * the selected server, fills the command from the controls, reuses or creates the archive, starts
 * the command and then runs ExitDelegate, which saves settings, detaches the handlers and closes
 * the dialog. Output and events from the command reach the output box through Report, which moves
 * the call onto the UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence.Commands;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Utilities;

using Melmedex.UI;
using Melmedex.UI.Toolkit;

using Melmedex.DesignModeler.Core.Commands;
using Melmedex.DesignModeler.Utilities.CAD;
using Melmedex.UI.Dialogs;

namespace Melmedex.DesignModeler.GUI
{
	/// <summary>
	/// Options are shown on three tabs. The shared state between the handlers is
	/// teamcenterInstallationInformation, whose selected configuration and server decide where the
	/// check in goes.
	/// </summary>
	internal class TeamcenterDialog : Dialog
	{
        /// <summary>
        /// Temporary directory where ArchiveProject writes new archives; it is also passed to the
        /// command as its TempDirectory.
        /// </summary>
        private string systemTemp = Path.GetTempPath();

        /// <summary>
        /// Null until InitializeData or SetupTeamcenterServer creates it. The server combo handlers
        /// change its selected configuration and server, and StartDelegate reads that selection.
        /// </summary>
        private TeamcenterInstallationInformation teamcenterInstallationInformation = null;

        /// <summary>
        /// Parsed form of the connection strings. StartDelegate keeps it to look up item and
        /// revision UIDs by the text shown in the item combos.
        /// </summary>
        private List<TeamcenterItem> teamcenterConnectionDataList = null;
        /// <summary>
        /// Raw strings from the constructor. InitializeData consumes them and then sets this field
        /// to null, so a second show does not add the items again.
        /// </summary>
        private List<string> teamcenterConnectionStrings = null;

        private GuiOperationContext _context;

        /// <summary>
        /// A new instance is created on every Start. Cleanup only drops the reference once the
        /// command reports HasExited, or when it was never set.
        /// </summary>
        private SaveProjectArchiveToTeamcenter saveProjectArchiveToTeamcenter;

        /// <summary>
        /// These delegates are stored once in InitializeData so that StartDelegate subscribes, and
        /// ExitDelegate unsubscribes, exactly the same instances.
        /// </summary>
        private DataReceivedEventHandler OutputDataReceivedEvent;
        private DataReceivedEventHandler ErrorDataReceivedEvent;
        private System.EventHandler ExitedEvent;
        private System.IO.ErrorEventHandler ErrorHandler;
        private System.EventHandler SuccessHandler;

        /// <summary>
        /// Path of a server the user typed into the editable server combo and that
        /// SetupTeamcenterServer registered as its own configuration. It is empty when no typed
        /// server is pending, and TeamcenterServerLostFocusDelegate uses it to remove the previous
        /// typed server before adding a new one.
        /// </summary>
        private string ManuallyEnteredTeamcenterServer = string.Empty;

        /// <summary>
        /// Parallel to strDatastRevisionOptionMessages and to the items in comboBoxDatasetRevision:
        /// index 0 shows "Add" and sends "n", index 1 shows "Revise" and sends "r". Both arrays
        /// must keep the same order and length because the combo index is used directly as an index
        /// into this one.
        /// </summary>
        private string[] strDatastRevisionOptions = new string[] { "n", "r" };
        private string[] strDatastRevisionOptionMessages = new string[] { Message.Format("Add"), Message.Format("Revise") };

        #region Control
        /// <summary>
        /// Mirror of textBoxSSLCACertificateFile. StartDelegate and SaveToRegistry reread it from
        /// the text box, so typed edits are not lost.
        /// </summary>
        private string SSLCACertificateFile = "";
        /// <summary>
        /// Full path of the archive to check in. It holds either the project's existing archive
        /// path or the temporary path built by ArchiveProject.
        /// </summary>
        private string ArchiveFileName = "";

        private TableLayoutPanelObsolete tableLayoutPanelMain;

        private TabControl tabControlOptions;

        private Tab tabBasic;
        private TableLayoutPanelObsolete tableLayoutPanelBasic;
        private TextBox textBoxUser;
        private TextBox textBoxPassword;
        private Label labelItemName;
        private ComboBox comboBoxItemName;
        private Label labelItemRevision;
        private ComboBox comboBoxItemRevision;
        private TextBox textBoxSequence;
        private TextBox textBoxDescription;

        private Tab tabAdvanced;
        private TableLayoutPanelObsolete tableLayoutPanelAdvanced;
        private TextBox textBoxGroup;
        private TextBox textBoxRole;
        /// <summary>
        /// Starts as a read-only list. Double-clicking the Server label toggles it to editable so a
        /// server path can be typed; TeamcenterServerLostFocusDelegate handles that typed text.
        /// </summary>
        private ComboBox comboBoxTeamcenterServers;
        private Label labelSSLCACertificateFile;
        private TextBox textBoxSSLCACertificateFile;
        private TextBox textBoxDatasetName;
        private ComboBox comboBoxDatasetRevision;

        private Tab tabArchive;
        private TableLayoutPanelObsolete tableLayoutPanelArchive;
        private CheckBox checkIncludeDPFiles;
        private CheckBox checkIncludeExternalFiles;
        private CheckBox checkIncludeUserFiles;
        private CheckBox checkForceArchiveIfRepairNeeded;
        private CheckBox checkForceProjectArchive;

        /// <summary>
        /// Receives every status line, error and line of process output. ReportThreadUnsafe appends
        /// to it with a "\n" after each line.
        /// </summary>
        private ShellStyleTextBox textBoxOutput;

        /// <summary>
        /// Disabled while an archive is being built or the command runs. KeyDownDelegate clicks it
        /// on Return only while it is enabled.
        /// </summary>
        private Button buttonStart;
        private Button buttonExit;
        #endregion

        #region Form Generated Code
        /// <summary>
        /// Builds every control and places it in percentage grids. The main grid gives row 0 (the
        /// tabs) 64%, row 1 (the output box) 30% and row 2 (Start in column 2, Exit in column 3)
        /// 6%. Pixel sizes are derived from the dialog's Width and Height, so the constructor must
        /// set those before calling this method. The Login tab holds user, password, group, role,
        /// server and the SSL certificate file with its browse button. The tab labelled Dataset
        /// holds item, revision, sequence, dataset name, dataset revision and description. The
        /// Archive tab holds check boxes seeded from ArchiveSettings. Unused grid cells are filled
        /// with blank labels.
        /// </summary>
        private void InitializeComponent()
        {
            int i = 0;

            this.tableLayoutPanelMain = new TableLayoutPanelObsolete();
            this.tableLayoutPanelMain.Left = 0;
            this.tableLayoutPanelMain.Top = 0;
            this.tableLayoutPanelMain.Width = this.Width;
            this.tableLayoutPanelMain.Height = this.Height;
            tableLayoutPanelMain.AddColumn(SizeType.Percent, 25); //0
            tableLayoutPanelMain.AddColumn(SizeType.Percent, 25); //1
            tableLayoutPanelMain.AddColumn(SizeType.Percent, 25); //2
            tableLayoutPanelMain.AddColumn(SizeType.Percent, 25);//3
            this.tableLayoutPanelMain.AddRow(SizeType.Percent, 64); //0
            this.tableLayoutPanelMain.AddRow(SizeType.Percent, 30); //1
            this.tableLayoutPanelMain.AddRow(SizeType.Percent, 6);   //2

            this.tabControlOptions = new TabControl();
            this.tabControlOptions.Left = 0;
            this.tabControlOptions.Top = 0;
            this.tabControlOptions.Width = this.tableLayoutPanelMain.Width;
            this.tabControlOptions.Height = (int)(this.tableLayoutPanelMain.Height * 0.64);

            this.tabBasic = new Tab(Message.Format("Login"));
            this.tabBasic.Left = tabControlOptions.Left + 5;
            this.tabBasic.Top = tabControlOptions.Top + 5;
            this.tabBasic.Width = tabControlOptions.Width - 30;
            this.tabBasic.Height = tabControlOptions.Height - 55;
            this.tabBasic.ToolTipText = Message.Format("Basic Teamcenter options.");

            this.tableLayoutPanelBasic = new TableLayoutPanelObsolete();
            this.tableLayoutPanelBasic.Left = this.tabBasic.Left;
            this.tableLayoutPanelBasic.Top = this.tabBasic.Top;
            this.tableLayoutPanelBasic.Width = this.tabBasic.Width - 10;
            this.tableLayoutPanelBasic.Height = this.tabBasic.Height;
            tableLayoutPanelBasic.AddColumn(SizeType.Percent, 30); //0
            tableLayoutPanelBasic.AddColumn(SizeType.Percent, 60); //1
            tableLayoutPanelBasic.AddColumn(SizeType.Percent, 10); //2
            tableLayoutPanelBasic.AddRow(SizeType.Percent, 16); //0
            tableLayoutPanelBasic.AddRow(SizeType.Percent, 17); //1
            tableLayoutPanelBasic.AddRow(SizeType.Percent, 16); //2
            tableLayoutPanelBasic.AddRow(SizeType.Percent, 17); //3
            tableLayoutPanelBasic.AddRow(SizeType.Percent, 16); //4
            tableLayoutPanelBasic.AddRow(SizeType.Percent, 17); //5

            i = 0;

            Label userLabel = new Label();
            userLabel.Text = Message.Format("User") + "*:";
            userLabel.ToolTipText = Message.Format("The user name for the Teamcenter login. (REQUIRED)");
            tableLayoutPanelBasic.SetCell(userLabel, i, 0, 1, 1);
            this.textBoxUser = new TextBox();
            this.textBoxUser.Width = 100;
            this.textBoxUser.KeyDown += KeyDownDelegate;
            this.textBoxUser.ToolTipText = userLabel.ToolTipText;
            tableLayoutPanelBasic.SetCell(textBoxUser, i, 1, 1, 2);
            i++;

            Label passwordLabel = new Label();
            passwordLabel.Text = Message.Format("Password") + "*:";
            passwordLabel.ToolTipText = Message.Format("The password for the Teamcenter login. (REQUIRED)");
            tableLayoutPanelBasic.SetCell(passwordLabel, i, 0, 1, 1);
            this.textBoxPassword = new TextBox();
            this.textBoxPassword.Width = 100;
            this.textBoxPassword.PasswordMask = true;
            this.textBoxPassword.KeyDown += KeyDownDelegate;
            this.textBoxPassword.ToolTipText = passwordLabel.ToolTipText;
            tableLayoutPanelBasic.SetCell(textBoxPassword, i, 1, 1, 2);
            i++;

            Label groupLabel = new Label();
            groupLabel.Text = Message.Format("Group") + ":";
            groupLabel.ToolTipText = Message.Format("The group name for Teamcenter login.");
            tableLayoutPanelBasic.SetCell(groupLabel, i, 0, 1, 1);
            this.textBoxGroup = new TextBox();
            this.textBoxGroup.Width = 100;
            this.textBoxGroup.KeyDown += KeyDownDelegate;
            this.textBoxGroup.ToolTipText = groupLabel.ToolTipText;
            tableLayoutPanelBasic.SetCell(textBoxGroup, i, 1, 1, 2);
            i++;

            Label roleLabel = new Label();
            roleLabel.Text = Message.Format("Role") + ":";
            roleLabel.ToolTipText = Message.Format("The role name for Teamcenter login.");
            tableLayoutPanelBasic.SetCell(roleLabel, i, 0, 1, 1);
            this.textBoxRole = new TextBox();
            this.textBoxRole.Width = 100;
            this.textBoxRole.KeyDown += KeyDownDelegate;
            this.textBoxRole.ToolTipText = roleLabel.ToolTipText;
            tableLayoutPanelBasic.SetCell(textBoxRole, i, 1, 1, 2);
            i++;

            Label serverLabel = new Label();
            serverLabel.Text = Message.Format("Server") + ":";
            serverLabel.ToolTipText = Message.Format("Teamcenter servers.");
            serverLabel.MouseDoubleClick += this.EnableTeamcenterServerEdit;
            tableLayoutPanelBasic.SetCell(serverLabel, i, 0, 1, 1);
            this.comboBoxTeamcenterServers = new ComboBox();
            this.comboBoxTeamcenterServers.Width = 430;
            this.comboBoxTeamcenterServers.IsTextEditable = false;
            this.comboBoxTeamcenterServers.SelectionChanged += this.TeamcenterServersComboDelegate;
            this.comboBoxTeamcenterServers.KeyDown += KeyDownDelegate;
            this.comboBoxTeamcenterServers.LostFocus += this.TeamcenterServerLostFocusDelegate;
            this.comboBoxTeamcenterServers.ToolTipText = serverLabel.ToolTipText;
            tableLayoutPanelBasic.SetCell(comboBoxTeamcenterServers, i, 1, 1, 2);
            i++;

            this.labelSSLCACertificateFile = new Label();
            labelSSLCACertificateFile.Text = Message.Format("SSL CA certificate") + ":";
            this.labelSSLCACertificateFile.ToolTipText = Message.Format("The optional path for the SSL CA certificate file for the HTTPS connection.");
            tableLayoutPanelBasic.SetCell(labelSSLCACertificateFile, i, 0, 1, 1);
            this.textBoxSSLCACertificateFile = new TextBox();
            this.textBoxSSLCACertificateFile.Width = 100;
            this.textBoxSSLCACertificateFile.KeyDown += KeyDownDelegate;
            this.textBoxSSLCACertificateFile.ToolTipText = labelSSLCACertificateFile.ToolTipText;
            tableLayoutPanelBasic.SetCell(textBoxSSLCACertificateFile, i, 1, 1, 1);
            Button browseButtonOQ = new Button("...");
            browseButtonOQ.Tag = "SSLCACertificateFile";
            browseButtonOQ.Height = 6;
            browseButtonOQ.Click += this.BrowseFileDelegate;
            browseButtonOQ.KeyDown += KeyDownDelegate;
            browseButtonOQ.ToolTipText = labelSSLCACertificateFile.ToolTipText;
            tableLayoutPanelBasic.SetCell(browseButtonOQ, i, 2, 1, 1);
            i++;

            for (; i < this.tableLayoutPanelBasic.RowCount; i++)
            {
                for (int j = 0; j < this.tableLayoutPanelBasic.ColumnCount; j++)
                {
                    this.tableLayoutPanelBasic.SetCell(new Label(" "), i, j);
                }
            }

            this.tabBasic.Controls.Add(tableLayoutPanelBasic);
            this.tabControlOptions.Tabs.Add(this.tabBasic);

            this.tabAdvanced = new Tab(Message.Format("Dataset"));
            this.tabAdvanced.Left = tabBasic.Left;
            this.tabAdvanced.Top = tabBasic.Top;
            this.tabAdvanced.Width = tabBasic.Width - 10;
            this.tabAdvanced.Height = tabBasic.Height;
            this.tabAdvanced.ToolTipText = Message.Format("Advanced Teamcenter options.");

            this.tableLayoutPanelAdvanced = new TableLayoutPanelObsolete();
            this.tableLayoutPanelAdvanced.Left = this.tabAdvanced.Left;
            this.tableLayoutPanelAdvanced.Top = this.tabAdvanced.Top;
            this.tableLayoutPanelAdvanced.Width = this.tabAdvanced.Width;
            this.tableLayoutPanelAdvanced.Height = this.tabAdvanced.Height;
            tableLayoutPanelAdvanced.AddColumn(SizeType.Percent, 30); //0
            tableLayoutPanelAdvanced.AddColumn(SizeType.Percent, 70); //1
            tableLayoutPanelAdvanced.AddRow(SizeType.Percent, 16); //0
            tableLayoutPanelAdvanced.AddRow(SizeType.Percent, 17); //1
            tableLayoutPanelAdvanced.AddRow(SizeType.Percent, 16); //2
            tableLayoutPanelAdvanced.AddRow(SizeType.Percent, 17); //3
            tableLayoutPanelAdvanced.AddRow(SizeType.Percent, 16); //4
            tableLayoutPanelAdvanced.AddRow(SizeType.Percent, 17); //5

            i = 0;

            this.labelItemName = new Label();
            this.labelItemName.Text = Message.Format("Item name") + ":";
            this.labelItemName.ToolTipText = Message.Format("The item name under which the dataset should be checked in.");
            tableLayoutPanelAdvanced.SetCell(labelItemName, i, 0);
            this.comboBoxItemName = new ComboBox();
            this.comboBoxItemName.Width = 100;
            this.comboBoxItemName.IsTextEditable = true;
            this.comboBoxItemName.SelectionChanged += this.TeamcenterItemNameComboDelegate;
            this.comboBoxItemName.EditTextChanged += ItemEditTextChanged;
            this.comboBoxItemName.KeyDown += KeyDownDelegate;
            this.comboBoxItemName.ToolTipText = labelItemName.ToolTipText;
            tableLayoutPanelAdvanced.SetCell(comboBoxItemName, i, 1);
            i++;

            this.labelItemRevision = new Label();
            this.labelItemRevision.Text = Message.Format("Item revision") + ":";
            this.labelItemRevision.ToolTipText = Message.Format("The item revision number for the item.");
            tableLayoutPanelAdvanced.SetCell(labelItemRevision, i, 0);
            this.comboBoxItemRevision = new ComboBox();
            this.comboBoxItemRevision.Width = 100;
            this.comboBoxItemRevision.IsTextEditable = true;
            this.comboBoxItemRevision.KeyDown += KeyDownDelegate;
            this.comboBoxItemRevision.EditTextChanged += ItemEditTextChanged;
            this.comboBoxItemRevision.ToolTipText = labelItemRevision.ToolTipText;
            tableLayoutPanelAdvanced.SetCell(comboBoxItemRevision, i, 1);
            i++;

            Label sequenceLabel = new Label();
            sequenceLabel.Text = Message.Format("Sequence") + ":";
            sequenceLabel.ToolTipText = Message.Format("The sequence number for the dataset.");
            tableLayoutPanelAdvanced.SetCell(sequenceLabel, i, 0);
            this.textBoxSequence = new TextBox();
            this.textBoxSequence.Width = 100;
            this.textBoxSequence.KeyDown += KeyDownDelegate;
            this.textBoxSequence.TextChanged += this.SequenceTextChanged;
            this.textBoxSequence.Text = "001";
            this.textBoxSequence.ToolTipText = sequenceLabel.ToolTipText;
            tableLayoutPanelAdvanced.SetCell(textBoxSequence, i, 1);
            i++;

            Label datasetNameLabel = new Label();
            datasetNameLabel.Text = Message.Format("Dataset name") + "*:";
            datasetNameLabel.ToolTipText = Message.Format("Dataset name");
            tableLayoutPanelAdvanced.SetCell(datasetNameLabel, i, 0);
            this.textBoxDatasetName = new TextBox();
            this.textBoxDatasetName.Width = 215;
            this.textBoxDatasetName.KeyDown += KeyDownDelegate;
            this.textBoxDatasetName.ToolTipText = datasetNameLabel.ToolTipText;
            tableLayoutPanelAdvanced.SetCell(textBoxDatasetName, i, 1);
            i++;

            Label datasetRevisionLabel = new Label();
            datasetRevisionLabel.Text = Message.Format("Dataset revision") + ":";
            datasetRevisionLabel.ToolTipText = Message.Format("Options for dataset revision.");
            tableLayoutPanelAdvanced.SetCell(datasetRevisionLabel, i, 0);
            this.comboBoxDatasetRevision = new ComboBox();
            this.comboBoxDatasetRevision.Width = 215;
            this.comboBoxDatasetRevision.KeyDown += KeyDownDelegate;
            this.comboBoxDatasetRevision.ToolTipText = datasetRevisionLabel.ToolTipText;
            tableLayoutPanelAdvanced.SetCell(comboBoxDatasetRevision, i, 1);
            i++;

            Label descriptionLabel = new Label();
            descriptionLabel.Text = Message.Format("Description") + ":";
            descriptionLabel.ToolTipText = Message.Format("The text entered in the Description field will appear in the Teamcenter object description.");
            tableLayoutPanelAdvanced.SetCell(descriptionLabel, i, 0);
            this.textBoxDescription = new TextBox();
            this.textBoxDescription.Width = 100;
            this.textBoxDescription.Text = Message.Format("MELMEDEX {0} Project Archive", ApplicationConfiguration.DefaultConfiguration.VersionInfo.DottedVersionString);
            this.textBoxDescription.KeyDown += KeyDownDelegate;
            this.textBoxDescription.ToolTipText = descriptionLabel.ToolTipText;
            tableLayoutPanelAdvanced.SetCell(textBoxDescription, i, 1);
            i++;

            for (; i < this.tableLayoutPanelAdvanced.RowCount; i++)
            {
                for (int j = 0; j < this.tableLayoutPanelAdvanced.ColumnCount; j++)
                {
                    this.tableLayoutPanelAdvanced.SetCell(new Label(" "), i, j);
                }
            }

            this.tabAdvanced.Controls.Add(tableLayoutPanelAdvanced);
            this.tabControlOptions.Tabs.Add(this.tabAdvanced);

            this.tabArchive = new Tab(Message.Format("Archive"));
            this.tabArchive.Left = tabBasic.Left;
            this.tabArchive.Top = tabBasic.Top;
            this.tabArchive.Width = tabBasic.Width;
            this.tabArchive.Height = tabBasic.Height;
            this.tabArchive.ToolTipText = Message.Format("Project archive options.");

            this.tableLayoutPanelArchive = new TableLayoutPanelObsolete();
            this.tableLayoutPanelArchive.Left = this.tabArchive.Left;
            this.tableLayoutPanelArchive.Top = this.tabArchive.Top;
            this.tableLayoutPanelArchive.Width = this.tabArchive.Width;
            this.tableLayoutPanelArchive.Height = this.tabArchive.Height;
            tableLayoutPanelArchive.AddColumn(SizeType.Percent, 100); //0
            for (int j = 0; j < 10; j++)
            {
                tableLayoutPanelArchive.AddRow(SizeType.Percent, 10);
            }

            i = 0;

            Label archiveLabel = new Label();
            archiveLabel.Text = Message.Format("Select the items to be archived") + ":";
            archiveLabel.ToolTipText = archiveLabel.Text;
            tableLayoutPanelArchive.SetCell(archiveLabel, i, 0);
            i++;

            string DPFilesLabel = ArchiveSettings.Instance.GetArchiveLabel("DPFiles");
            this.checkIncludeDPFiles = new CheckBox(DPFilesLabel);
            this.checkIncludeDPFiles.Tag = "DPFiles";
            this.checkIncludeDPFiles.IsChecked = ArchiveSettings.Instance.GetArchiveOption("DPFiles");
            this.checkIncludeDPFiles.ToolTipText = checkIncludeDPFiles.Text;
            tableLayoutPanelArchive.SetCell(checkIncludeDPFiles, i, 0);
            i++;

            string ExternalFilesLabel = ArchiveSettings.Instance.GetArchiveLabel("ExternalFiles");
            this.checkIncludeExternalFiles = new CheckBox(ExternalFilesLabel);
            this.checkIncludeExternalFiles.Tag = "ExternalFiles";
            this.checkIncludeExternalFiles.IsChecked = ArchiveSettings.Instance.GetArchiveOption("ExternalFiles");
            this.checkIncludeExternalFiles.ToolTipText = checkIncludeExternalFiles.Text;
            tableLayoutPanelArchive.SetCell(checkIncludeExternalFiles, i, 0);
            i++;

            string UserFilesLabel = ArchiveSettings.Instance.GetArchiveLabel("UserFiles");
            this.checkIncludeUserFiles = new CheckBox(UserFilesLabel);
            this.checkIncludeUserFiles.Tag = "UserFiles";
            this.checkIncludeUserFiles.IsChecked = ArchiveSettings.Instance.GetArchiveOption("UserFiles");
            this.checkIncludeUserFiles.Enabled = ArchiveSettings.AreUserFilesAvailable();
            this.checkIncludeUserFiles.ToolTipText = checkIncludeUserFiles.Text;
            tableLayoutPanelArchive.SetCell(checkIncludeUserFiles, i, 0);
            i++;

            tableLayoutPanelArchive.SetCell(new Label(" "), i, 0);
            i++;

            Label otherLabel = new Label();
            otherLabel.Text = Message.Format("Other archive options") + ":";
            otherLabel.ToolTipText = otherLabel.Text;
            tableLayoutPanelArchive.SetCell(otherLabel, i, 0);
            i++;

            this.checkForceArchiveIfRepairNeeded = new CheckBox(Message.Format("Archive project, even if it needs to be repaired"));
            this.checkForceArchiveIfRepairNeeded.IsChecked = false;
            this.checkForceArchiveIfRepairNeeded.ToolTipText = checkForceArchiveIfRepairNeeded.Text;
            tableLayoutPanelArchive.SetCell(checkForceArchiveIfRepairNeeded, i, 0);
            i++;

            this.checkForceProjectArchive = new CheckBox(Message.Format("Archive project again, even if it is already archived"));
            this.checkForceProjectArchive.IsChecked = true;
            this.checkForceProjectArchive.ToolTipText = checkForceProjectArchive.Text;
            tableLayoutPanelArchive.SetCell(checkForceProjectArchive, i, 0);
            i++;

            for (; i < this.tableLayoutPanelArchive.RowCount; i++)
            {
                for (int j = 0; j < this.tableLayoutPanelArchive.ColumnCount; j++)
                {
                    this.tableLayoutPanelArchive.SetCell(new Label(" "), i, j);
                }
            }

            this.tabArchive.Controls.Add(tableLayoutPanelArchive);
            this.tabControlOptions.Tabs.Add(this.tabArchive);

            this.tabControlOptions.SelectedIndex = 0;
            this.tableLayoutPanelMain.SetCell(tabControlOptions, 0, 0, 1, 4); //0, 0->3, 0

            GroupBox outputGroup = new GroupBox();
            outputGroup.Text = Message.Format("Output");
            outputGroup.Width = this.tableLayoutPanelMain.Width;
            outputGroup.Height = (int)(this.tableLayoutPanelMain.Height * 0.3);
            outputGroup.ToolTipText = Message.Format("The output from the Teamcenter command will be shown here.");
            this.textBoxOutput = new ShellStyleTextBox();
            this.textBoxOutput.IsReadOnly = true;
            this.textBoxOutput.Left = 15;
            this.textBoxOutput.Top = 20;
            this.textBoxOutput.Width = outputGroup.Width - 40;
            this.textBoxOutput.Height = outputGroup.Height - 55;
            this.textBoxOutput.KeyDown += KeyDownDelegate;
            this.textBoxOutput.ToolTipText = outputGroup.ToolTipText;
            outputGroup.Controls.Add(textBoxOutput);

            this.tableLayoutPanelMain.SetCell(outputGroup, 1, 0, 1, 4); //1, 0->3, 0

            this.buttonStart = new Button("&" + Message.Format("Start"));
            this.buttonStart.Click += StartDelegate; ;
            this.buttonStart.KeyDown += KeyDownDelegate;
            this.buttonStart.ToolTipText = Message.Format("Click to start the Teamcenter check in process.");
            this.tableLayoutPanelMain.SetCell(buttonStart, 2, 2);

            this.buttonExit = new Button("&" + Message.Format("Exit"));
            this.buttonExit.Click += ExitDelegate;
            this.buttonExit.KeyDown += KeyDownDelegate;
            this.buttonExit.ToolTipText = Message.Format("Click to close the dialog box and return to project.");
            this.tableLayoutPanelMain.SetCell(buttonExit, 2, 3);
        }
        #endregion

        #region Data Initialization
        /// <summary>
        /// Runs from OnShown, after the controls exist. It loads the connection list, the
        /// installation configuration, the dataset revision choices and the registry values, in
        /// that order, and finally creates the handler delegates that StartDelegate needs.
        /// </summary>
        private void InitializeData()
        {
            // Each connection string is parsed by TeamcenterItem. A null or empty list leaves both
            // item combos empty and teamcenterConnectionDataList null.
            if (teamcenterConnectionStrings != null && teamcenterConnectionStrings.Count > 0)
            {
                teamcenterConnectionDataList = new List<TeamcenterItem>();

                foreach (string strConnection in teamcenterConnectionStrings)
                {
                    TeamcenterItem teamcenterItemConnectionData = new TeamcenterItem(strConnection);
                    teamcenterConnectionDataList.Add(teamcenterItemConnectionData);

                    // Names and revisions are added independently and only when not blank, so the
                    // two combos can end up with different counts. TeamcenterItemNameComboDelegate
                    // pairs them by index only when the counts match.
                    if (!TeamcenterUtilities.IsNullEmptyOrSpaces(teamcenterItemConnectionData.ItemName))
                    {
                        this.comboBoxItemName.AddItem(teamcenterItemConnectionData.ItemName);
                    }

                    if (!TeamcenterUtilities.IsNullEmptyOrSpaces(teamcenterItemConnectionData.ItemRevision))
                    {
                        this.comboBoxItemRevision.AddItem(teamcenterItemConnectionData.ItemRevision);
                    }
                }

                // The first entry is preselected only when both combos have at least one entry, so
                // the default dataset name gets both parts.
                if (this.comboBoxItemName.Count > 0 &&
                    this.comboBoxItemRevision.Count > 0)
                {
                    this.comboBoxItemName.SelectedIndex = 0;
                    this.comboBoxItemRevision.SelectedIndex = 0;
                }

                // Clearing the strings means a later OnShown skips parsing instead of adding
                // duplicate entries.
                teamcenterConnectionStrings = null;
            }

            try
            {
                // A non-blank registry value creates the installation object here. When the value
                // is blank the INSTALL_ROOT constant is used instead, and
                // SetTeamcenterInstallationDirectory then creates or updates the object and reads
                // its configuration.
                string teamcenterInstallationDirectory = TeamcenterUtilities.GetFromRegistry("TeamcenterInstall");
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(teamcenterInstallationDirectory) == false)
                {
                    this.teamcenterInstallationInformation = new TeamcenterInstallationInformation(teamcenterInstallationDirectory);
                }
                else
                {
                    teamcenterInstallationDirectory = TeamcenterInstallationInformation.INSTALL_ROOT;
                }

                if (TeamcenterUtilities.IsNullEmptyOrSpaces(teamcenterInstallationDirectory) == false)
                {
                    SetTeamcenterInstallationDirectory(teamcenterInstallationDirectory);
                }
            }
            catch (Exception e)
            {
                // Failures while reading the registry or configuration only go to the output box,
                // so the dialog still opens.
                ReportError(e);
            }

            // Items are added in array order, so combo index 0 is "n" (Add) and index 1 is "r"
            // (Revise).
            foreach (string strOption in strDatastRevisionOptionMessages)
            {
                this.comboBoxDatasetRevision.AddItem(strOption);
            }

            // Defaults to Revise when there are known items and to Add when there are none. A
            // stored index applied later in InitializeFromRegistry can override this choice.
            if (this.comboBoxItemName.Count > 0 && this.comboBoxDatasetRevision.Count >= 2)
            {
                this.comboBoxDatasetRevision.SelectedIndex = 1;
            }
            else if (this.comboBoxItemName.Count <= 0 && this.comboBoxDatasetRevision.Count >= 1)
            {
                this.comboBoxDatasetRevision.SelectedIndex = 0;
            }

            // Without an existing project archive there is nothing to reuse, so a fresh archive is
            // forced and the user cannot turn that off.
            if(TeamcenterUtilities.IsNullEmptyOrSpaces(_context.Project.FileManager.ProjectArchiveFilePath))
            {
                this.checkForceProjectArchive.IsChecked = true;
                this.checkForceProjectArchive.Enabled = false;
            }

            // Seeds the dataset name from the item selection made above, before
            // InitializeFromRegistry replaces the sequence and adds a stored revision.
            textBoxDatasetName.Text = this.DatasetName;
            this.InitializeFromRegistry();

            // A missing or invalid installation only produces a hint here. The user can still type
            // a server manually, and StartDelegate does the real validation.
            if (this.teamcenterInstallationInformation == null || this.teamcenterInstallationInformation.IsValid == false)
            {
                ReportMessage(Message.Format("Please run CCM to configure Teamcenter installation for MELMEDEX."));
            }

            OutputDataReceivedEvent = TeamcenterProcessDataReceived;
            ErrorDataReceivedEvent = TeamcenterProcessDataReceived;
            ExitedEvent = TeamcenterProcessExited;
            ErrorHandler = new System.IO.ErrorEventHandler(OnTeamcenterCommandError);
            SuccessHandler = new System.EventHandler(OnTeamcenterCommandSuccess);
        }

        /// <summary>
        /// Restores the fields saved by SaveToRegistry, then fills the server combo from the
        /// selected configuration and picks the initial server.
        /// </summary>
        private void InitializeFromRegistry()
        {
            // Group and role are overwritten with the stored values, even when those are blank.
            Melmedex.UI.Toolkit.TextBox fieldGroup = this.textBoxGroup;
            fieldGroup.Text = TeamcenterUtilities.GetFromRegistry("Group");

            Melmedex.UI.Toolkit.TextBox fieldRole = this.textBoxRole;
            fieldRole.Text = TeamcenterUtilities.GetFromRegistry("Role");

            // A stored revision is appended as an extra entry. It can make the revision combo
            // longer than the item combo, which turns off index pairing in
            // TeamcenterItemNameComboDelegate.
            string revisionText = TeamcenterUtilities.GetFromRegistry("Revision");
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(revisionText) == false)
            {
                this.comboBoxItemRevision.AddItem(revisionText);
            }

            Melmedex.UI.Toolkit.TextBox fieldSequence = this.textBoxSequence;
            // Replaces the "001" default with the stored sequence, including a blank one. A blank
            // sequence drops the sequence suffix from the dataset and archive names.
            fieldSequence.Text = TeamcenterUtilities.GetFromRegistry("Sequence");

            Melmedex.UI.Toolkit.TextBox fieldDescription = this.textBoxDescription;
            fieldDescription.Text = TeamcenterUtilities.GetFromRegistry("Description");

            // A blank stored description falls back to the same versioned default that
            // InitializeComponent sets.
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(fieldDescription.Text))
            {
                fieldDescription.Text = Message.Format("MELMEDEX {0} Project Archive", ApplicationConfiguration.DefaultConfiguration.VersionInfo.DottedVersionString);
            }

            // The stored index is applied only when it is zero or more and below the number of
            // combo items. SaveToRegistry stores -1 when nothing was selected, and that value is
            // ignored here.
            int datasetRevisionIndex = TeamcenterUtilities.GetInt32FromRegistry("DatasetRevision");
            if (datasetRevisionIndex >= 0 && comboBoxDatasetRevision.Count > datasetRevisionIndex)
            {
                comboBoxDatasetRevision.SelectedIndex = datasetRevisionIndex;
            }

            // Name of the server chosen in the last session; below it ranks behind a data-root
            // match.
            string strServer = TeamcenterUtilities.GetFromRegistry("TeamcenterServer");

            this.SSLCACertificateFile = TeamcenterUtilities.GetFromRegistry("TeamcenterSSLCACertificateFile");
            this.textBoxSSLCACertificateFile.Text = this.SSLCACertificateFile;

            // The stored configuration index is used only when it lies inside the collection;
            // otherwise the collection keeps its current selection.
            int iValidIndex = TeamcenterUtilities.GetInt32FromRegistry("SelectedConfiguration");
            int iDefaultIndex = -1;

            if (this.teamcenterInstallationInformation != null && this.teamcenterInstallationInformation.IsValid)
            {
                if (this.teamcenterInstallationInformation.ConfigurationCollection != null &&
                    iValidIndex >= 0 &&
                    iValidIndex < this.teamcenterInstallationInformation.ConfigurationCollection.ConfigCount)
                {
                     this.teamcenterInstallationInformation.ConfigurationCollection.SelectedIndex = iValidIndex;
                }

                // The server whose path matches this version's data root takes priority over the
                // stored server name.
                string strDataRoot = TeamcenterServer.DataRoot(this.teamcenterInstallationInformation.Version);

                int iDataRootServer = -1;

                // Server names are added in configuration order, so a combo index equals a server
                // index within the selected configuration; TeamcenterServersComboDelegate relies
                // on this. Example: servers A, B and C, with C matching the data root and B being
                // the stored name: iDataRootServer becomes 2 and C is selected. If several servers
                // match the data root, the last one wins.
                for (int iServerIndex = 0; iServerIndex < this.teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.ServerCount; iServerIndex++)
                {
                    TeamcenterServer tcServer = this.teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.GetServerDefinition(iServerIndex);
                    this.comboBoxTeamcenterServers.AddItem(tcServer.Name);

                    if (TeamcenterUtilities.IsNullEmptyOrSpaces(strDataRoot) == false &&
                        tcServer.CompareServerPath(strDataRoot) == 0)
                    {
                        iDataRootServer = iServerIndex;
                    }
                    else if (TeamcenterUtilities.IsNullEmptyOrSpaces(strServer) == false &&
                        tcServer.Name == strServer)
                    {
                        iDefaultIndex = iServerIndex;
                    }
                }

                // Priority is a data-root match, then the stored name, then the fallback to the
                // first entry below.
                if (iDataRootServer >= 0 && iDataRootServer < this.comboBoxTeamcenterServers.Count)
                {
                    this.comboBoxTeamcenterServers.SelectedIndex = iDataRootServer;
                }
                else if (iDefaultIndex >= 0 && iDefaultIndex < this.comboBoxTeamcenterServers.Count)
                {
                    this.comboBoxTeamcenterServers.SelectedIndex = iDefaultIndex;
                }
            }

            // Also covers an invalid or missing installation, where the combo stays empty and
            // nothing is selected.
            if (this.comboBoxTeamcenterServers.SelectedIndex < 0 && this.comboBoxTeamcenterServers.Count > 0)
            {
                this.comboBoxTeamcenterServers.SelectedIndex = 0;
            }
        }
        #endregion

        #region Construction and Initialization
        /// <summary>
        /// Same as the two-argument constructor with no connection list, so the item combos start
        /// empty.
        /// </summary>
        public TeamcenterDialog(GuiOperationContext context)
            : this(context, null)
        {
        }

        /// <summary>
        /// Width and Height are set before InitializeComponent because every layout size is
        /// computed from them. The connection strings are only stored here; InitializeData parses
        /// them when the dialog is shown.
        /// </summary>
        public TeamcenterDialog(GuiOperationContext context, List<string> teamcenterConnections)
        {
            _context = context;

            this.Text = Message.Format("MELMEDEX Teamcenter Connection");
            this.Width = 480;
            this.Height = 500;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            InitializeComponent();
            this.teamcenterConnectionStrings = teamcenterConnections;

            SetControl(tableLayoutPanelMain);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Builds the suggested dataset name as name.revision, plus ".ANSPROJ" and the sequence.
        /// Example: item "PRJ", revision "A", sequence "001" gives "PRJ.A.ANSPROJ001". If the item
        /// or the revision is blank, the project file name without its extension is used instead,
        /// e.g. "bracket.ANSPROJ001". A blank sequence drops the suffix. The null checks let it be
        /// evaluated before all the controls exist.
        /// </summary>
        private string DatasetName
        {
            get
            {
                string itemFileName = string.Empty;

                if (this.comboBoxItemName != null &&
                    TeamcenterUtilities.IsNullEmptyOrSpaces(this.comboBoxItemName.Text) == false &&
                    this.comboBoxItemRevision != null &&
                    TeamcenterUtilities.IsNullEmptyOrSpaces(this.comboBoxItemRevision.Text) == false)
                {
                    itemFileName = this.comboBoxItemName.Text + "." + this.comboBoxItemRevision.Text;
                }
                else
                {
                    itemFileName = Path.GetFileNameWithoutExtension(_context.Project.FileManager.GetProjectFilePath());
                }

                if (this.textBoxSequence != null &&
                    TeamcenterUtilities.IsNullEmptyOrSpaces(this.textBoxSequence.Text) == false)
                {
                    itemFileName = itemFileName + ".ANSPROJ" + this.textBoxSequence.Text;
                }

                return itemFileName;
            }
        }
        #endregion

        #region Display Methods
        /// <summary>
        /// Parents the dialog to the main frame window when one exists, and otherwise shows it
        /// without a parent.
        /// </summary>
        public DialogResult ShowDialog()
        {
            if (UIManager.Instance == null ||
                UIManager.Instance.MainWindow == null ||
                ((FrameWindow)UIManager.Instance.MainWindow).Window == null)
            {
                return base.ShowDialog();
            }

            return base.ShowDialog(((FrameWindow)UIManager.Instance.MainWindow).Window);
        }

        /// <summary>
        /// A null parent falls back to the parameterless overload, which looks up the main window
        /// itself.
        /// </summary>
        public DialogResult ShowDialog(Window parent)
        {
            if (parent == null)
            {
                return this.ShowDialog();
            }

            return base.ShowDialog(parent);
        }

        /// <summary>
        /// Data loading is deferred to here, so registry values and the installation configuration
        /// are read every time the dialog is shown, not once at construction.
        /// </summary>
        protected override void OnShown(Melmedex.UI.Toolkit.EventArgs args)
        {
            base.OnShown(args);

            this.InitializeData();
            buttonStart.Focus();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Only the option tabs and Start are toggled; Exit stays usable throughout a run.
        /// </summary>
        private void EnableInterface()
        {
            this.tabControlOptions.Enabled = true;
            this.buttonStart.Enabled = true;
        }

        private void DisableInterface()
        {
            this.tabControlOptions.Enabled = false;
            this.buttonStart.Enabled = false;
        }

        /// <summary>
        /// Does nothing while the command's process is still running, so calling it from a handler
        /// in the middle of a run keeps the command reference.
        /// </summary>
        private void Cleanup()
        {
            if (this.saveProjectArchiveToTeamcenter != null &&
                this.saveProjectArchiveToTeamcenter.HasExited == false)
            {
                return;
            }

            this.saveProjectArchiveToTeamcenter = null;
        }

        /// <summary>
        /// Any change to the item name or revision regenerates the dataset name, overwriting a name
        /// the user typed by hand.
        /// </summary>
        private void ItemEditTextChanged(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (this.textBoxDatasetName != null)
            {
                this.textBoxDatasetName.Text = this.DatasetName;
            }
        }

        /// <summary>
        /// Keeps the sequence suffix of the dataset name in step with the sequence box.
        /// </summary>
        private void SequenceTextChanged(object sender, TextBoxTextChangedEventArgs args)
        {
            if (this.textBoxDatasetName != null)
            {
                this.textBoxDatasetName.Text = this.DatasetName;
            }
        }

        /// <summary>
        /// Selects the revision at the same index as the chosen item name, assuming the i-th name
        /// pairs with the i-th revision as InitializeData added them. The pairing is skipped when
        /// the counts differ, for example after a stored revision was appended.
        /// </summary>
        private void TeamcenterItemNameComboDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null &&
                comboBox.SelectedIndex >= 0 &&
                comboBox.Count == this.comboBoxItemRevision.Count)
            {
                this.comboBoxItemRevision.SelectedIndex = comboBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Looks for the first configuration with a non-blank name that has a server whose name
        /// matches the combo text, then selects that configuration and sets its selected server to
        /// the combo index. This index is valid only because the combo was filled from a single
        /// configuration. Blank-named configurations are skipped here;
        /// TeamcenterServerLostFocusDelegate searches only those.
        /// </summary>
        private void TeamcenterServersComboDelegate(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox == null)
            {
                return;
            }

            bool isMatchFound = false;

            for (int iConfigIndex = 0; iConfigIndex < this.teamcenterInstallationInformation.ConfigurationCollection.ConfigCount; iConfigIndex++)
            {
                TeamcenterConfiguration teamcenterConfiguration = this.teamcenterInstallationInformation.ConfigurationCollection.GetConfigurationDefinition(iConfigIndex);
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(teamcenterConfiguration.Name) == false)
                {
                    for (int iServerIndex = 0; iServerIndex < teamcenterConfiguration.ServerCount; iServerIndex++)
                    {
                        TeamcenterServer teamcenterServer = teamcenterConfiguration.GetServerDefinition(iServerIndex);
                        if (TeamcenterUtilities.CompareUriOrPaths(teamcenterServer.Name, comboBox.Text) == 0)
                        {
                            this.teamcenterInstallationInformation.ConfigurationCollection.SelectedIndex = iConfigIndex;
                            this.teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedIndex = comboBox.SelectedIndex;

                            isMatchFound = true;

                            break;
                        }
                    }

                    if (isMatchFound)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Set the Teamcenter installation directory
        /// </summary>
        /// <param name="teamcenterInstallationDirectory">The installation directory</param>
        private void SetTeamcenterInstallationDirectory(string teamcenterInstallationDirectory)
        {
            try
            {
                if (this.teamcenterInstallationInformation == null)
                {
                    this.teamcenterInstallationInformation = new TeamcenterInstallationInformation(teamcenterInstallationDirectory);
                }
                else
                {
                    this.teamcenterInstallationInformation.InstallDirectory = teamcenterInstallationDirectory;
                }

                // The configuration is reread for both a new object and a reused one. A failure is
                // reported with the output box cleared first, which removes earlier messages.
                this.teamcenterInstallationInformation.ReadConfiguration();
            }
            catch (Exception e)
            {
                this.ReportMessage(e.Message, true, true);
            }
        }

        /// <summary>
        /// The button's Tag selects the field that receives the chosen file; only the SSL
        /// certificate tag is handled. Cancelling the dialog leaves the current value unchanged.
        /// </summary>
        private void BrowseFileDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            Button buttonBrowse = sender as Button;

            if (buttonBrowse == null)
            {
                return;
            }

            String file = "";

            DialogResult result = FileDialog.ShowOpenDialog(ref file, labelSSLCACertificateFile.Text, this);

            if (result == DialogResult.OK && (string)buttonBrowse.Tag == "SSLCACertificateFile")
            {
                this.SSLCACertificateFile = file;
                this.textBoxSSLCACertificateFile.Text = this.SSLCACertificateFile;
            }
        }

        /// <summary>
        /// Writes a fresh project archive to the temporary directory and returns whether it
        /// succeeded. Example: item "PRJ", revision "A", sequence "001" gives "PRJ_A_001.wbpz".
        /// With a blank item the project file name is used and any revision is ignored. On success
        /// the interface stays disabled because StartDelegate goes on to launch the command. The
        /// check box choices are saved to ArchiveSettings only after the archive is created.
        /// </summary>
        private bool ArchiveProject()
        {
            this.ArchiveFileName = string.Empty;
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemName.Text) == false)
            {
                this.ArchiveFileName = comboBoxItemName.Text;

                if (TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemRevision.Text) == false)
                {
                    this.ArchiveFileName = this.ArchiveFileName + "_" + comboBoxItemRevision.Text;
                }
            }
            else
            {
                this.ArchiveFileName = Path.GetFileNameWithoutExtension(_context.Project.FileManager.GetProjectFilePath());
            }

            if (TeamcenterUtilities.IsNullEmptyOrSpaces(textBoxSequence.Text) == false)
            {
                this.ArchiveFileName = this.ArchiveFileName + "_" + textBoxSequence.Text;
            }

            this.ArchiveFileName = this.ArchiveFileName + ".wbpz";

            // Builds a character class from the escaped invalid file name characters. It is
            // checked before Path.Combine so that the separators in the temporary path are not
            // counted; an item name such as "A/B" is rejected.
            Regex regexTargetFileName = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");

            if (regexTargetFileName.IsMatch(this.ArchiveFileName))
            {
                ReportError(Message.Format("The target file name \"{0}\" contains invalid file name character(s).", this.ArchiveFileName));
                return false;
            }

            this.ArchiveFileName = Path.Combine(systemTemp, this.ArchiveFileName);

            FileInfo fileInfo;
            DirectoryInfo directoryInfo;
            try
            {
                fileInfo = new FileInfo(ArchiveFileName);
                // Either constructor can throw on a malformed path; that is reported and aborts
                // the archive.
                directoryInfo = new DirectoryInfo(fileInfo.DirectoryName);
            }
            catch (Exception e)
            {
                this.ReportError(e);
                return false;
            }

            if (directoryInfo.Exists == false)
            {
                ReportError(Message.Format("Target archive directory \"{0}\" does not exist.", directoryInfo.FullName));
                return false;
            }

            if (fileInfo.Exists == true)
            {
                // Any answer other than No goes on to archive to the same path.
                MessageDialog messageDialogDelete = new MessageDialog(Melmedex.Core.Messaging.MessageType.Warning, Message.Format("Archive File Exists"), Message.Format("The archive file \"{0}\" exists. Do you want to replace the existing file?", fileInfo), MessageDialogButtons.YesNo
                    );
                DialogResult result = messageDialogDelete.ShowDialog();
                if (result == DialogResult.No)
                {
                    ReportError(Message.Format("The archive file \"{0}\" exists.", fileInfo));
                    return false;
                }
            }

            ReportMessage(Message.Format("Archiving the project..."));

            // Disabled before the blocking archive call. Only the failure branch below re-enables
            // it.
            DisableInterface();

            using (IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor())
            {
                try
                {
                    // The last argument is inverted: it is true when the user did not ask to
                    // archive a project that needs repair.
                    Melmedex.Core.Persistence.Commands.ArchiveCommand.InvokeAndWait(_context.CommandContext, progressMonitor, ArchiveFileName, checkIncludeUserFiles.IsChecked, checkIncludeDPFiles.IsChecked, checkIncludeExternalFiles.IsChecked, !checkForceArchiveIfRepairNeeded.IsChecked);
                }
                catch (CommandFailedException e)
                {
                    ReportMessage(Message.Format("Failed to archive the project."));
                    ReportError(e);
                    EnableInterface();
                    return false;
                }
            }

            ReportMessage(Message.Format("Successfully created project archive."));

            ArchiveSettings.Instance.SetArchiveOption(checkIncludeDPFiles.Tag as string, checkIncludeDPFiles.IsChecked);
            ArchiveSettings.Instance.SetArchiveOption(checkIncludeExternalFiles.Tag as string, checkIncludeExternalFiles.IsChecked);
            // The user-files option is stored only when its check box was enabled, i.e. when
            // ArchiveSettings reported user files as available.
            if (checkIncludeUserFiles.Enabled)
            {
                ArchiveSettings.Instance.SetArchiveOption(checkIncludeUserFiles.Tag as string, checkIncludeUserFiles.IsChecked);
            }

            return true;
        }

        /// <summary>
        /// Clears the output, validates the server and option choices, fills a new command from the
        /// controls, obtains an archive and starts the command asynchronously. Each validation
        /// failure returns before a command is created.
        /// </summary>
        private void StartDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            this.ReportMessage("", true, false);

            // When the server combo is editable but no typed server has been registered, the
            // installation directory itself must be valid.
            if (this.comboBoxTeamcenterServers.IsTextEditable &&
                string.IsNullOrEmpty(this.ManuallyEnteredTeamcenterServer))
            {
                if (this.teamcenterInstallationInformation == null ||
                        this.teamcenterInstallationInformation.IsValidDirectory == false)
                {
                    ReportError(Message.Format("Invalid installation directory \"{0}\". Please select the correct Teamcenter installation directory.", this.teamcenterInstallationInformation == null ? "" : this.teamcenterInstallationInformation.InstallDirectory));
                    return;
                }
            }

            // A configuration with a selected server is required. NoRAC servers are rejected and
            // the server path must pass IsValid.
            if (teamcenterInstallationInformation == null ||
                teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition == null ||
                teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition == null)
            {
                ReportError(Message.Format("Invalid Teamcenter server."));
                return;
            }

            if (teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Type == TeamcenterServer.TeamcenterServerType.NoRAC)
            {
                ReportError(Message.Format("Unsupported Teamcenter configuration."));
                return;
            }

            if (teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.IsValid(null) == false)
            {
                ReportError(Message.Format("Invalid Teamcenter server path: \"{0}\"", teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Path));
                return;
            }

            // Revise (index 1) needs an item name. The user can switch to Add (index 0) or stop
            // here.
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemName.Text) && comboBoxDatasetRevision.SelectedIndex == 1)
            {
                MessageDialog messageDialogSelectCreate = new MessageDialog(Melmedex.Core.Messaging.MessageType.Warning, Message.Format("Incompatible Option"), Message.Format("Item name must be provided for revising a dataset. Do you want to use the \"{0}\" option instead?", strDatastRevisionOptionMessages[0]), MessageDialogButtons.YesNo
                    );
                DialogResult result = messageDialogSelectCreate.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    comboBoxDatasetRevision.SelectedIndex = 0;
                }
                else
                {
                    ReportError(Message.Format("Item name must be provided for revising a dataset."));
                    return;
                }
            }

            this.saveProjectArchiveToTeamcenter = new SaveProjectArchiveToTeamcenter();

            this.saveProjectArchiveToTeamcenter.teamcenterInstallationInformation = this.teamcenterInstallationInformation;
            this.saveProjectArchiveToTeamcenter.TeamcenterInstallationDirectory = this.teamcenterInstallationInformation.InstallDirectory;
            this.saveProjectArchiveToTeamcenter.TeamcenterConfigurationName = this.teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.Name;
            // EAI servers are reached through their IIOP URL; every other type uses the server
            // path.
            if (teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Type == TeamcenterServer.TeamcenterServerType.EAI)
            {
                this.saveProjectArchiveToTeamcenter.TeamcenterServerPath = teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.IIOPURL;
            }
            else
            {
                this.saveProjectArchiveToTeamcenter.TeamcenterServerPath = teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Path;
            }
            // The text box is reread so an edited certificate path is used even without browsing.
            this.SSLCACertificateFile = this.textBoxSSLCACertificateFile.Text;
            this.saveProjectArchiveToTeamcenter.SSLCACertificateFile = this.SSLCACertificateFile;
            this.saveProjectArchiveToTeamcenter.TeamcenterUserName = this.textBoxUser.Text;
            this.saveProjectArchiveToTeamcenter.TeamcenterUserPassword = this.textBoxPassword.Text;
            this.saveProjectArchiveToTeamcenter.TeamcenterGroup = this.textBoxGroup.Text;
            this.saveProjectArchiveToTeamcenter.TeamcenterRole = this.textBoxRole.Text;
            // Locale and discriminator come only from the registry; the dialog has no fields for
            // them.
            this.saveProjectArchiveToTeamcenter.TeamcenterLocale = TeamcenterUtilities.GetFromRegistry("TeamcenterLocale");
            this.saveProjectArchiveToTeamcenter.TeamcenterDiscriminator = TeamcenterUtilities.GetFromRegistry("TeamcenterDiscriminator");
            this.saveProjectArchiveToTeamcenter.ItemName = this.comboBoxItemName.Text;
            this.saveProjectArchiveToTeamcenter.ItemUID = string.Empty;
            // Item and revision UIDs are looked up by the selected text in the connection list.
            // They stay empty for typed-in values or when there is no list.
            int connectionIndex = -1;
            if (teamcenterConnectionDataList != null && comboBoxItemName.SelectedIndex >= 0)
            {
                // The UID is found only when a list entry is selected and its name matches a
                // parsed connection; the first entry with that name wins.
                connectionIndex = teamcenterConnectionDataList.FindIndex(item => item.ItemName == comboBoxItemName.Text);
            }
            if (connectionIndex >= 0)
            {
                this.saveProjectArchiveToTeamcenter.ItemUID = teamcenterConnectionDataList[connectionIndex].ItemUID;
            }
            this.saveProjectArchiveToTeamcenter.ItemRevision = this.comboBoxItemRevision.Text;
            this.saveProjectArchiveToTeamcenter.ItemRevisionUID = string.Empty;
            connectionIndex = -1;
            if (teamcenterConnectionDataList != null && comboBoxItemRevision.SelectedIndex >= 0)
            {
                // The revision UID needs both the item name and the revision to match the same
                // parsed connection.
                connectionIndex = teamcenterConnectionDataList.FindIndex(item => item.ItemName == comboBoxItemName.Text && item.ItemRevision == comboBoxItemRevision.Text);
            }
            if (connectionIndex >= 0)
            {
                this.saveProjectArchiveToTeamcenter.ItemRevisionUID = teamcenterConnectionDataList[connectionIndex].ItemRevisionUID;
            }
            this.saveProjectArchiveToTeamcenter.ItemSequence = this.textBoxSequence.Text;
            this.saveProjectArchiveToTeamcenter.DatasetDescription = this.textBoxDescription.Text;
            // Maps the combo index to its option code. With no selection the code falls back to
            // "n" (Add).
            if (strDatastRevisionOptions != null && comboBoxDatasetRevision.SelectedIndex >= 0 &&
                comboBoxDatasetRevision.SelectedIndex < strDatastRevisionOptions.Length)
            {
                this.saveProjectArchiveToTeamcenter.DatasetRevisionOption = strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex];
            }
            else
            {
                this.saveProjectArchiveToTeamcenter.DatasetRevisionOption = "n";
            }
            this.saveProjectArchiveToTeamcenter.ItemRevisionOption = "y";
            this.saveProjectArchiveToTeamcenter.DatasetName = this.textBoxDatasetName.Text;
            this.saveProjectArchiveToTeamcenter.WaitForExitMillisecond = -1;

            // These are the instances stored in InitializeData; ExitDelegate removes the same
            // five.
            this.saveProjectArchiveToTeamcenter.OutputDataReceivedEvent += this.OutputDataReceivedEvent;
            this.saveProjectArchiveToTeamcenter.ErrorDataReceivedEvent += this.ErrorDataReceivedEvent;
            this.saveProjectArchiveToTeamcenter.ExitedEvent += this.ExitedEvent;
            this.saveProjectArchiveToTeamcenter.ErrorHandler += this.ErrorHandler;
            this.saveProjectArchiveToTeamcenter.SuccessHandler += this.SuccessHandler;

            if (this.saveProjectArchiveToTeamcenter.ValidParameters(false) == false)
            {
                return;
            }

            IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor();

            // Example: the project already has an archive and "Archive project again" is
            // unchecked, so that file is sent as it is and no new archive is built. Otherwise
            // ArchiveProject writes a temporary archive and replaces ArchiveFileName.
            this.ArchiveFileName = _context.Project.FileManager.ProjectArchiveFilePath;
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(this.ArchiveFileName) == false && checkForceProjectArchive.IsChecked == false)
            {
                ReportMessage(Message.Format("Using the archived project file \"{0}\" for the check in.", this.ArchiveFileName));
                DisableInterface();
            }
            else
            {
                if (ArchiveProject() == false)
                {
                    Cleanup();
                    return;
                }
            }

            this.saveProjectArchiveToTeamcenter.ArchiveFileName = this.ArchiveFileName;
            this.saveProjectArchiveToTeamcenter.TempDirectory = this.systemTemp;
            // The command keeps the file only when it is the project's own archive; temporary
            // archives built by ArchiveProject are marked for deletion.
            if(TeamcenterUtilities.IsNullEmptyOrSpaces(_context.Project.FileManager.ProjectArchiveFilePath) == false
            && this.ArchiveFileName == _context.Project.FileManager.ProjectArchiveFilePath)
            {
                this.saveProjectArchiveToTeamcenter.DeleteArchiveOnExit = false;
            }
            else
            {
                this.saveProjectArchiveToTeamcenter.DeleteArchiveOnExit = true;
            }

            this.ReportMessage("");
            this.ReportMessage(Message.Format("Preparing and running script for Teamcenter check in..."));
            this.ReportMessage(Message.Format("Please wait..."));
            this.ReportMessage("");

            try
            {
                // Returns without waiting. Completion and output arrive through the subscribed
                // handlers.
                this.saveProjectArchiveToTeamcenter.InvokeAsync(progressMonitor, _context.CommandContext);
            }
            catch (Exception e)
            {
                this.ReportError(e);
                EnableInterface();
                Cleanup();
            }

            // Runs after every launch attempt, including a failed one: it saves the settings,
            // detaches the five handlers and closes the dialog with Cancel.
            ExitDelegate(sender, args);
        }

        /// <summary>
        /// Called through ErrorHandler when the command fails. It reports the exception, then
        /// re-enables the interface and releases the command.
        /// </summary>
        private void OnTeamcenterCommandError(object sender, ErrorEventArgs args)
        {
            this.ReportError(args.GetException());
            EnableInterface();
            this.Cleanup();
        }

        /// <summary>
        /// Called through SuccessHandler. It prints the refresh hints for the chosen dataset option
        /// before releasing the command.
        /// </summary>
        private void OnTeamcenterCommandSuccess(object sender, System.EventArgs args)
        {
            this.ReportSuccess();
            EnableInterface();
            this.Cleanup();
        }

        /// <summary>
        /// Also wired to the Exit button. The settings are saved on this path only; Escape in
        /// KeyDownDelegate closes the dialog without saving.
        /// </summary>
        private void ExitDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            this.SaveToRegistry();

            if (this.saveProjectArchiveToTeamcenter != null)
            {
                this.saveProjectArchiveToTeamcenter.OutputDataReceivedEvent -= this.OutputDataReceivedEvent;
                this.saveProjectArchiveToTeamcenter.ErrorDataReceivedEvent -= this.ErrorDataReceivedEvent;
                this.saveProjectArchiveToTeamcenter.ExitedEvent -= this.ExitedEvent;
                this.saveProjectArchiveToTeamcenter.ErrorHandler -= this.ErrorHandler;
                this.saveProjectArchiveToTeamcenter.SuccessHandler -= this.SuccessHandler;
            }

            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// User, password and item name are not stored. The dataset revision is stored as an index,
        /// -1 when nothing is selected, and the server as its combo text, which
        /// InitializeFromRegistry matches by name.
        /// </summary>
        private void SaveToRegistry()
        {
            TeamcenterUtilities.SaveToRegistry("Group", this.textBoxGroup.Text);
            TeamcenterUtilities.SaveToRegistry("Role", this.textBoxRole.Text);
            TeamcenterUtilities.SaveToRegistry("Revision", this.comboBoxItemRevision.Text);
            TeamcenterUtilities.SaveToRegistry("Sequence", this.textBoxSequence.Text);
            TeamcenterUtilities.SaveToRegistry("Description", this.textBoxDescription.Text);
            TeamcenterUtilities.SaveToRegistry("DatasetRevision", this.comboBoxDatasetRevision.SelectedIndex);
            TeamcenterUtilities.SaveToRegistry("TeamcenterServer", this.comboBoxTeamcenterServers.Text);
            this.SSLCACertificateFile = this.textBoxSSLCACertificateFile.Text;
            TeamcenterUtilities.SaveToRegistry("TeamcenterSSLCACertificateFile", this.SSLCACertificateFile);
        }

        /// <summary>
        /// Wraps typed text in a server whose name and path are both that text. The server goes
        /// into a new single-server configuration, which is appended to the collection and
        /// selected; an empty installation object is created if needed. An invalid path is reported
        /// but the server is still added. Blank input returns an empty string and adds nothing.
        /// </summary>
        private string SetupTeamcenterServer(string strServer)
        {
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(strServer))
            {
                return string.Empty;
            }

            TeamcenterServer teamcenterServer = new TeamcenterServer(strServer, strServer);

            if (this.teamcenterInstallationInformation == null)
            {
                this.teamcenterInstallationInformation = new TeamcenterInstallationInformation();
            }

            TeamcenterConfiguration teamcenterConfiguration = new TeamcenterConfiguration();
            teamcenterConfiguration.AddTeamcenterServer(teamcenterServer);
            // With one server, ServerCount - 1 is 0, so the new server is selected.
            teamcenterConfiguration.SelectedIndex = teamcenterConfiguration.ServerCount - 1;

            this.teamcenterInstallationInformation.AddConfiguration(teamcenterConfiguration);
            this.teamcenterInstallationInformation.ConfigurationCollection.SelectedIndex = this.teamcenterInstallationInformation.ConfigurationCollection.ConfigCount - 1;

            if (teamcenterServer.IsValid(null) == false)
            {
                ReportError(Message.Format("Invalid Teamcenter server path: \"{0}\"", teamcenterServer.Path));
            }

            return teamcenterServer.Path;
        }

        /// <summary>
        /// Turns text typed into the editable server combo into a temporary configuration. Any
        /// previously typed server is removed first.
        /// </summary>
        private void TeamcenterServerLostFocusDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ComboBox comboBoxWhiteList = sender as ComboBox;

            // Text unchanged since the last typed server means there is nothing to do.
            if (string.Compare(comboBoxWhiteList.Text, this.ManuallyEnteredTeamcenterServer) == 0)
            {
                return;
            }

            // A list entry is selected and no typed server is pending, so the normal selection
            // handler has already taken care of it.
            if (comboBoxWhiteList.SelectedIndex != -1 &&
                        TeamcenterUtilities.IsNullEmptyOrSpaces(this.ManuallyEnteredTeamcenterServer))
            {
                return;
            }

            // Removes the previously typed server from blank-named configurations by path. An
            // emptied configuration is deleted, and the collection selection is cleared if the
            // collection is empty or pointed at that configuration.
            if (this.teamcenterInstallationInformation != null &&
                this.teamcenterInstallationInformation.ConfigurationCollection != null &&
                TeamcenterUtilities.IsNullEmptyOrSpaces(this.ManuallyEnteredTeamcenterServer) == false)
            {
                bool isMatchFound = false;
                for (int iConfigIndex = 0; iConfigIndex < this.teamcenterInstallationInformation.ConfigurationCollection.ConfigCount; iConfigIndex++)
                {
                    TeamcenterConfiguration teamcenterConfiguration = this.teamcenterInstallationInformation.ConfigurationCollection.GetConfigurationDefinition(iConfigIndex);
                    if (TeamcenterUtilities.IsNullEmptyOrSpaces(teamcenterConfiguration.Name))
                    {
                        for (int iServerIndex = 0; iServerIndex < teamcenterConfiguration.ServerCount; iServerIndex++)
                        {
                            TeamcenterServer teamcenterServer = teamcenterConfiguration.GetServerDefinition(iServerIndex);
                            if (TeamcenterUtilities.CompareUriOrPaths(teamcenterServer.Path, this.ManuallyEnteredTeamcenterServer) == 0)
                            {
                                teamcenterConfiguration.RemoveServerDefinition(iServerIndex);
                                teamcenterConfiguration.SelectedIndex = -1;

                                isMatchFound = true;

                                break;
                            }
                        }

                        if (isMatchFound)
                        {
                            if (teamcenterConfiguration.ServerCount == 0)
                            {
                                this.teamcenterInstallationInformation.ConfigurationCollection.RemoveConfigurationDefinition(iConfigIndex);

                                if (this.teamcenterInstallationInformation.ConfigurationCollection.ConfigCount <= 0 ||
                                    this.teamcenterInstallationInformation.ConfigurationCollection.SelectedIndex == iConfigIndex)
                                {
                                    this.teamcenterInstallationInformation.ConfigurationCollection.SelectedIndex = -1;
                                }
                            }

                            break;
                        }
                    }
                }

                // Cleared whether or not a match was found, so a stale path is not searched again.
                this.ManuallyEnteredTeamcenterServer = string.Empty;
            }

            // No list selection means the text is a new server. Blank text leaves nothing
            // registered. Otherwise the combo shows the path returned by SetupTeamcenterServer,
            // and that path is remembered for the next removal.
            if (comboBoxWhiteList.SelectedIndex == -1)
            {
                this.ManuallyEnteredTeamcenterServer = comboBoxWhiteList.Text;

                if(TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxWhiteList.Text) == false)
                {
                    this.ManuallyEnteredTeamcenterServer = SetupTeamcenterServer(this.ManuallyEnteredTeamcenterServer);
                    comboBoxWhiteList.Text = this.ManuallyEnteredTeamcenterServer;
                }
            }
        }

        /// <summary>
        /// Escape cancels the dialog directly and Return acts like Start, but only while Start is
        /// enabled. Both keys are checked independently.
        /// </summary>
        private void KeyDownDelegate(object sender, KeyEventArgs args)
        {
            if (args.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }

            if (args.KeyCode == Keys.Return)
            {
                if (this.buttonStart.Enabled)
                {
                    this.buttonStart.PerformClick();
                }
            }
        }

        /// <summary>
        /// Signature matches ReportThreadUnsafe so Report can pass it to Invoke with boxed
        /// arguments.
        /// </summary>
        private delegate bool ReportCallback(string message, bool clear, bool newLine);

        /// <summary>
        /// Receives both standard output and standard error lines. A null Data marks the end of a
        /// stream and is skipped.
        /// </summary>
        private void TeamcenterProcessDataReceived(object sender, DataReceivedEventArgs args)
        {
            if (args == null ||
                args.Data == null)
            {
                return;
            }

            ReportMessage(args.Data);
        }

        /// <summary>
        /// Exit code 0 reports success and releases the command; any other code prints failure
        /// hints. The interface is re-enabled in either case.
        /// </summary>
        private void TeamcenterProcessExited(object sender, System.EventArgs args)
        {
            Process process = sender as Process;

            if (process.HasExited)
            {
                if (process.ExitCode == 0)
                {
                    ReportSuccess();
                    Cleanup();
                }
                else
                {
                    ReportFailure(process.ExitCode);
                }
            }

            EnableInterface();
        }

        /// <summary>
        /// Each double-click on the Server label flips between choosing from the list and typing a
        /// server.
        /// </summary>
        public void EnableTeamcenterServerEdit(object sender, MouseEventArgs args)
        {
            this.comboBoxTeamcenterServers.IsTextEditable = !this.comboBoxTeamcenterServers.IsTextEditable;
        }

        /// <summary>
        /// Adds follow-up hints chosen by the dataset option code. With "n" it names the
        /// item/revision node or the "Newstuff" folder; with "r" it names the dataset node and
        /// suggests Add as an alternative.
        /// </summary>
        private void ReportSuccess()
        {
            ReportMessage(Message.Format("Teamcenter process terminated successfully."));

            if (comboBoxDatasetRevision.SelectedIndex >= 0)
            {
                ReportMessage("");
                ReportMessage(Message.Format("NOTE:"));
                ReportMessage(Message.Format("Please allow few minutes for the update to propagate."));
                ReportMessage("");

                if (strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "n")
                {
                    if (TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemName.Text) == false &&
                        TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemRevision.Text) == false)
                    {
                        ReportMessage(Message.Format("If you do not see the dataset, please select the \"{0}\" node in Teamcenter and click refresh.", comboBoxItemName.Text + "/" + comboBoxItemRevision.Text));
                    }
                    else if (TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemName.Text) == false)
                    {
                        ReportMessage(Message.Format("If you do not see the dataset, please select the \"{0}\" node in Teamcenter and click refresh.", comboBoxItemName.Text));
                    }
                    ReportMessage(Message.Format("If it is a new item, please refresh the \"Newstuff\" folder and expand it to find the item."));
                }
                else if (strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "r"
                    || strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "e"
                    || strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "a")
                {
                    ReportMessage(Message.Format("If revising an existing dataset, please select the \"{0}\" node in Teamcenter and click refresh.", textBoxDatasetName.Text));
                    if (TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemName.Text) == false &&
                        TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemRevision.Text) == false)
                    {
                        ReportMessage(Message.Format("Otherwise select the item \"{0}\" and click refresh.", comboBoxItemName.Text + "/" + comboBoxItemRevision.Text));
                    }
                    else if (TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemName.Text) == false)
                    {
                        ReportMessage(Message.Format("Otherwise select the item \"{0}\" and click refresh.", comboBoxItemName.Text));
                    }
                    ReportMessage("");
                    ReportMessage(Message.Format("Alternatively, you can delete the dataset and check in the project again using the \"{0}\" option.", strDatastRevisionOptionMessages[0]));
                }
            }
        }

        /// <summary>
        /// Reports the exit code, then adds hints for the selected option: for "n" with an item
        /// name, check group and role or leave the item fields empty; for "r", try the Add option.
        /// </summary>
        private void ReportFailure(int exitcode)
        {
            if (exitcode != 0)
            {
                ReportError(Message.Format("Teamcenter process terminated with an exit code {0}.", exitcode));
            }

            if (comboBoxDatasetRevision.SelectedIndex >= 0)
            {
                if (strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "n" && TeamcenterUtilities.IsNullEmptyOrSpaces(comboBoxItemName.Text) == false)
                {
                    ReportMessage("");
                    ReportMessage(Message.Format("NOTE:"));

                    if (TeamcenterUtilities.IsNullEmptyOrSpaces(textBoxGroup.Text) == false ||
                        TeamcenterUtilities.IsNullEmptyOrSpaces(textBoxRole.Text) == false)
                    {
                        ReportMessage(Message.Format("Please make sure you have entered correct group name and/or role name."));
                    }

                    ReportMessage(Message.Format("Do not enter anything for \"{0}\" and \"{1}\" to check in the project archive into the \"Newstuff\" folder.", labelItemName.Text, labelItemRevision.Text));
                }
                if (strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "e"
                    || strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "a")
                {
                    ReportMessage("");
                    ReportMessage(Message.Format("NOTE:"));

                    ReportMessage(Message.Format("A dataset from previous check in may be present and preventing this attempt. Please use the \"{0}\" option to check in the project.", strDatastRevisionOptionMessages[0]));
                }
                if (strDatastRevisionOptions[comboBoxDatasetRevision.SelectedIndex] == "r")
                {
                    ReportMessage("");
                    ReportMessage(Message.Format("NOTE:"));

                    ReportMessage(Message.Format("You can try the \"{0}\" option to check in the project.", strDatastRevisionOptionMessages[0]));
                }
            }
        }

        /// <summary>
        /// String errors are wrapped in an Exception so every overload ends in the same reporting
        /// path.
        /// </summary>
        private void ReportError(string message)
        {
            this.ReportError(message, false, true);
        }

        private void ReportError(string message, bool clear, bool newLine)
        {
            ReportError(new Exception(message), clear, newLine);
        }

        private void ReportError(Exception exception)
        {
            this.ReportError(exception, false, true);
        }

        /// <summary>
        /// The exception is thrown only when Report returns false; otherwise the error appears in
        /// the output box.
        /// </summary>
        private void ReportError(Exception exception, bool clear, bool newLine)
        {
            if (this.Report(exception.Message, clear, newLine) == false)
            {
                throw exception;
            }
        }

        private void ReportMessage(string message)
        {
            this.ReportMessage(message, false, true);
        }

        private void ReportMessage(string message, bool clear, bool newLine)
        {
            this.Report(message, clear, newLine);
        }

        /// <summary>
        /// Null messages are ignored. When called off the UI thread it marshals through Invoke; any
        /// exception from Invoke is swallowed and the call counts as reported (true).
        /// </summary>
        private bool Report(string message, bool clear, bool newLine)
        {
            if (message == null)
            {
                return true;
            }

            if (textBoxOutput.InvokeRequired)
            {
                bool returnValue = true;

                try
                {
                    ReportCallback reportCallback = new ReportCallback(ReportThreadUnsafe);
                    returnValue = (bool)Invoke(reportCallback, new Object[] { message, clear, newLine });
                }
                catch { }

                return returnValue;
            }
            else
            {
                return ReportThreadUnsafe(message, clear, newLine);
            }
        }

        /// <summary>
        /// Clears the box first when asked, then appends the message and an optional "\n". It
        /// returns false only when the output box does not exist.
        /// </summary>
        private bool ReportThreadUnsafe(string message, bool clear, bool newLine)
        {
            if (message == null)
            {
                return true;
            }

            if (this.textBoxOutput != null)
            {
                if (clear)
                {
                    this.textBoxOutput.Text = "";
                }

                this.textBoxOutput.AppendText(message);

                if (newLine)
                {
                    this.textBoxOutput.AppendText("\n");
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Posts an Info session message with key "TeamcenterSuccess" and source
        /// "TeamcenterDialog"; the short and detailed texts are identical.
        /// </summary>
        private void PublishSuccess(IFullContext context)
        {
            Session.PublishMessage(context, Melmedex.Core.Messaging.MessageType.Info, "TeamcenterSuccess", "TeamcenterDialog", Message.Format("Teamcenter check-in completed successfully."), Message.Format("Teamcenter check-in completed successfully."));
        }

        /// <summary>
        /// Posts an Error session message with key "TeamcenterError" and source "TeamcenterDialog",
        /// passing the caller's texts unchanged.
        /// </summary>
        private void PublishError(string message, string detailedMessage, IFullContext context)
        {
            Session.PublishMessage(context, Melmedex.Core.Messaging.MessageType.Error, "TeamcenterError", "TeamcenterDialog", message, detailedMessage);
        }
        #endregion
    }
}
