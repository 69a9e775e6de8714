/*
 * Asks how a CSV profile file should be read and passes the answers to readCSVFile on whichever
 * owner dialog it was built with. The answers are a profile name and whether the file carries
 * column titles. When it has none, they also include a column count and a heading chosen per
 * column. The upper panel holds the name, the title choice and, only when titles are absent, the
 * column count. A scrolling panel below holds one heading combo per column and is rebuilt whenever
 * the count or the title choice changes. On Ok the name is checked against existing profiles, and
 * the headings are checked for count and repeats.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;


namespace Melmedex.ICEngine.GUI
{

    /// <summary>
    /// Class that implements the dialog to read a CSV profile file
    /// </summary>
    public class AddProfileFileDialog : Dialog
    {

        /// <summary>
        /// Exactly one of the two owner dialogs is set, depending on the constructor used;
        /// add_Click falls back to _maindialogForte when this is null.
        /// </summary>
        private BCSettingDialog _maindialog = null;
        private ICEDialogForte _maindialogForte = null;
        /// <summary>
        /// Not read by the dialog itself; passed unchanged to readCSVFile.
        /// </summary>
        private string _filePath = null;

        private Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        private Dictionary<string, Melmedex.UI.Toolkit.Control> _idToInputControl = new Dictionary<string, Melmedex.UI.Toolkit.Control>();

        /// <summary>
        /// Holds the title combo and one heading combo per "Column N", which are created lazily and
        /// kept so earlier heading choices survive when the count changes.
        /// </summary>
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();

        Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();

        private int initWidth = 270;
        /// <summary>
        /// Dialog size; the main panel, scroll area and column panel sizes are all derived from
        /// these two values.
        /// </summary>
        private int initHeight = 400;

        private TableLayoutPanel _mainPanel;
        private TableLayoutPanel _csvPanel;
        private TableLayoutPanel _columnPanel;

        /// <summary>
        /// The scroll area wraps _uc, which wraps _columnPanel, so a long list of columns scrolls
        /// instead of growing the dialog.
        /// </summary>
        private ScrollArea _columnArea;

        private UserControl _uc = new UserControl();

        UtilityClass _utility = new UtilityClass();

        /// <summary>
        /// Constructor
        /// </summary>
        public AddProfileFileDialog(string iFilePath, BCSettingDialog dialog)
        {
            _maindialog = dialog;
            _filePath = iFilePath;
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            this.BuildUI();
        }

        public AddProfileFileDialog(string iFilePath, ICEDialogForte dialog)
        {
            _maindialogForte = dialog;
            _filePath = iFilePath;

            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            this.BuildUI();
        }

        private void BuildUI()
        {
            this.Text = "Read CSV File";
            Size = new Melmedex.UI.Toolkit.Drawing.Size(initWidth, initHeight);
            this.BuildDialog();
        }

        private void DetermineButtonState()
        {

        }

        /// <summary>
        /// Build the dialog
        /// </summary>
        private void BuildDialog()
        {
            // Controls must exist before the panels are built, since both Populate methods read
            // the title combo and the column count box.
            InitializeControls();

            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();

            maxSize.Height = initHeight;
            maxSize.Width = initWidth;

            minSize.Height = initHeight - 25;
            minSize.Width = initWidth - 25;

            _mainPanel = InitializeMainPanel();

            _mainPanel.MaximumSize = maxSize;
            _mainPanel.MinimumSize = minSize;

            this.SetControl(_mainPanel);

        }

        /// <summary>
        /// Create the main panel
        /// </summary>
        private TableLayoutPanel InitializeMainPanel()
        {

            _columnArea = new ScrollArea();
            _columnPanel = new TableLayoutPanel();

            // With the default 270x400 the scroll area ranges from 230x155 to 235x160.
            _columnArea.MaximumSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth - 35, initHeight - 240);
            _columnArea.MinimumSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth - 40, initHeight - 245);

            _csvPanel = new TableLayoutPanel();

            // Main panel table
            TableLayoutPanel _mainPanel = new TableLayoutPanel();
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 5);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 45);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 20);

            _mainPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
            _mainPanel.Columns.Add(TableLayoutSizeType.Percent, 60);

            // Grid of four rows (5, 30, 45 and 20 percent) and two columns; the CSV panel, scroll
            // area and button panel each span both columns at first indices 1, 2 and 3.
            _mainPanel.Controls.Add(_csvPanel, 1, 0, 1, 2);

            _uc.Controls.Add(_columnPanel);

            _columnArea.SetControl(_uc);

            _mainPanel.Controls.Add(_columnArea, 2, 0, 1, 2);

            _mainPanel.Controls.Add(this.InitializeOkButtonPanel(), 3, 0, 1, 2);

            // CSV panel first, then column panel, matching the order used by fileType_Changed.
            this.PopulateCSVPanel();

            this.PopulateColumnPanel();

            return _mainPanel;
        }

        private void PopulateColumnPanel()
        {
            int iNumberofRows;
            try
            {
                // A count that does not parse (empty or non-numeric while typing) returns early
                // and leaves the previous column rows in place.
                iNumberofRows = Convert.ToInt32(_idToText["No of Columns"].Text);
            }
            catch
            {
                return;
            }

            // With titles set to "Yes" this list is empty, so the panel below is cleared down to a
            // single empty row.
            List<string> iControltoCreate = this.getColumnPanelStringList();

            _columnPanel.Controls.Clear();
            _columnPanel.Rows.Clear();
            _columnPanel.Columns.Clear();

            // 25 units per row plus one spare row; e.g. 3 columns give 100 and 0 columns give 25.
            int sizeofTable = (25) * (iControltoCreate.Count + 1);

            _columnPanel.MaximumSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth - 42, sizeofTable);
            _columnPanel.MinimumSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth - 42, sizeofTable - 5);

            // The inner user control gets the same size range as the table so the scroll area sees
            // the full height.
            _uc.MaximumSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth - 42, sizeofTable );
            _uc.MinimumSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth - 42, sizeofTable - 5);

            _columnPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
            _columnPanel.Columns.Add(TableLayoutSizeType.Percent, 60);


            int numRows = iControltoCreate.Count + 1;
            // Integer division, so row shares can fall short of 100; e.g. 7 columns give 8 rows of
            // 12 percent.
            int rowSize = 100 / numRows;

            for (int iIndex = 0; iIndex < numRows; iIndex++) _columnPanel.Rows.Add(TableLayoutSizeType.Percent, rowSize);

            for (int iIndex = 0; iIndex < iControltoCreate.Count; iIndex++)
            {
                // Labels and combos are only created when missing, so a column keeps its heading
                // choice when the count goes down and back up.
                if (!_idToLabel.ContainsKey(iControltoCreate[iIndex])) _idToLabel[iControltoCreate[iIndex]] = _utility.GetLabel(iControltoCreate[iIndex]);

                _columnPanel.Controls.Add(_idToLabel[iControltoCreate[iIndex]], iIndex, 0);

                if (!_idToCombo.ContainsKey(iControltoCreate[iIndex]))
                {
                    List<string> comboList = new List<string>();
                    comboList.Clear();
                    comboList.Add("angle");
                    comboList.Add("distance");
                    comboList.Add("pressure");
                    comboList.Add("temperature");
                    comboList.Add("velocity");
                    _idToCombo[iControltoCreate[iIndex]] = _utility.GetCombo(comboList, 0);
                    _idToInputControl[iControltoCreate[iIndex]] = _idToCombo[iControltoCreate[iIndex]];
                }

                _idToInputControl[iControltoCreate[iIndex]] = _idToCombo[iControltoCreate[iIndex]];
                _columnPanel.Controls.Add(_idToCombo[iControltoCreate[iIndex]], iIndex, 1);
            }
        }

        /// <summary>
        /// Rebuilds the name, title and optional count rows; the count row appears only when titles
        /// are set to "No".
        /// </summary>
        private void PopulateCSVPanel()
        {
            List<string> iControltoCreate = this.getCSVPAnleStringList();

			if (iControltoCreate.Count <= 0)
				return;

            int numRows = 3;
            // 100 / 3 gives 33, and the loop below adds four such rows (0 through 3).
            int rowSize = 100 / numRows;
            _csvPanel.Controls.Clear();
            _csvPanel.Rows.Clear();
            _csvPanel.Columns.Clear();

            _csvPanel.Columns.Add(TableLayoutSizeType.Percent, 35);
            _csvPanel.Columns.Add(TableLayoutSizeType.Percent, 55);
            _csvPanel.Columns.Add(TableLayoutSizeType.Percent, 10);
            

            for (int iIndex = 0; iIndex <= numRows; iIndex++)
                _csvPanel.Rows.Add(TableLayoutSizeType.Percent, rowSize);

            int iPassedRow = 0;
            for (int iIndex = 0; iIndex < iControltoCreate.Count; iIndex++)
            {
                // Each entry gets its label at first index iIndex with second index 0 and its
                // input at second index 1.
                _csvPanel.Controls.Add(_idToLabel[iControltoCreate[iIndex]], iIndex, iPassedRow);
                _csvPanel.Controls.Add(_idToInputControl[iControltoCreate[iIndex]], iIndex, iPassedRow + 1);
            }
        }

        private List<string> getCSVPAnleStringList()
        {
            List<string> iControltoCreate = new List<string>();

            iControltoCreate.Add("Profile Name");
            iControltoCreate.Add("Read CSV Titles");

            if (_idToCombo["Read CSV Titles"].Text == "No")
            {
                iControltoCreate.Add("No of Columns");
            }
            return iControltoCreate;
        }

        private List<string> getColumnPanelStringList()
        {
            List<string> iControltoCreate = new List<string>();
            if (_idToCombo["Read CSV Titles"].Text == "No")
            {
                // Convert.ToInt32 throws on non-numeric text; both callers parse the count first
                // and return before reaching here when it is invalid.
                int iTotalColumns = Convert.ToInt32(_idToText["No of Columns"].Text);

                for (int iIndex = 0; iIndex < iTotalColumns; iIndex++)
                {
                    // Names run from 1, e.g. a count of 3 gives "Column 1" to "Column 3"; a count
                    // of 0 or less gives an empty list.
                    iControltoCreate.Add("Column " + (iIndex + 1).ToString());
                }
            }

            return iControltoCreate;

        }

        private TableLayoutPanel InitializeOkButtonPanel()
        {
            TableLayoutPanel okButtonPanel = new TableLayoutPanel();
            okButtonPanel.Rows.Add(TableLayoutSizeType.Percent, 70);
            okButtonPanel.Rows.Add(TableLayoutSizeType.Percent, 30);

            okButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 50);
            okButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 50);

            // Ok and Close share the first index 0 and sit at second indices 0 and 1 of this 70/30
            // by 50/50 grid.
            _idToButton["Ok"] = _utility.GetButton("Ok");
            _idToButton["Ok"].Click += new EventDelegate(add_Click);
            okButtonPanel.Controls.Add(_idToButton["Ok"], 0, 0);

            _idToButton["Close"] = _utility.GetButton("Close");

            _idToButton["Close"].Click += new EventDelegate(close_Click);

            okButtonPanel.Controls.Add(_idToButton["Close"], 0, 1);

            return okButtonPanel;
        }

        private void add_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // Empty names and names that are only spaces are rejected before the duplicate check.
            if (String.IsNullOrWhiteSpace(_idToText["Profile Name"].Text))
            {
                MessageBox.Show("Enter profile name");
                return;
            }
            // The existence check uses the trimmed name, while the name passed to readCSVFile
            // below is the text as typed.
            List<string> allprofileList = ICUtility.GetOnlyProfileList();
            if (allprofileList.Contains(_idToText["Profile Name"].Text.Trim()))
            {
                MessageBox.Show("Profile with name " + _idToText["Profile Name"].Text + " already exists");
                return;
            }
            List<string> iColumns = new List<string>();

            if (_idToCombo["Read CSV Titles"].Text == "No")
            {
                int iTotalColumns;

                // The count is re-parsed here because the column panel may not have been rebuilt
                // for unparsable text.
                if (!int.TryParse(_idToText["No of Columns"].Text, out iTotalColumns) || iTotalColumns < 2)
                {
                    MessageBox.Show("Less than 2 columns");
                    return;
                }
                List<string> iColumnNames = this.getColumnPanelStringList();

                // Headings must be distinct, e.g. two columns both set to "angle" are rejected;
                // with titles set to "Yes" iColumns stays empty.
                for (int iIndex = 0; iIndex < iColumnNames.Count; iIndex++)
                {
                    string iColheading = _idToCombo[iColumnNames[iIndex]].Text;

                    if (iColumns.Contains(iColheading))
                    {
                        MessageBox.Show("Repeating column name");
                        return;
                    }

                    iColumns.Add(iColheading);
                }
            }
            // The BCSettingDialog owner takes priority; otherwise the ICEDialogForte owner is
            // assumed to be set.
            if (_maindialog != null)
            {
                _maindialog.readCSVFile(_filePath, _idToText["Profile Name"].Text, iColumns);
            }
            else
            {
                _maindialogForte.readCSVFile(_filePath, _idToText["Profile Name"].Text, iColumns);
            }
            this.Close();
        }

        private void close_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            this.Close();
        }

        /// <summary>
        /// Method that holds the initialization 
        /// </summary>
        private void InitializeControls()
        {
            // Each name in this list is the id used for its label, control and dictionary entries
            // throughout the class.
            List<string> Controls = new List<string>();

            Controls.Add("Profile Name");
            Controls.Add("Read CSV Titles");
            Controls.Add("No of Columns");

            for (int iIndex = 0; iIndex < Controls.Count; iIndex++)
            {
                _idToLabel[Controls[iIndex]] = _utility.GetLabel(Controls[iIndex]);
            }

            int currentIndex = 0;
            List<string> currentItems = new List<string>();

            // Defaults are "Profile" for the name, "Yes" for titles (index 0) and 2 for the column
            // count.
            _idToText[Controls[currentIndex]] = _utility.GetTextBox("Profile", false);
            _idToInputControl[Controls[currentIndex]] = _idToText[Controls[currentIndex]];
            currentIndex++;

            currentItems.Clear();
            currentItems.Add("Yes");
            currentItems.Add("No");
            _idToCombo[Controls[currentIndex]] = _utility.GetCombo(currentItems, 0);
            _idToCombo[Controls[currentIndex]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(this.fileType_Changed);
            _idToInputControl[Controls[currentIndex]] = _idToCombo[Controls[currentIndex]];
            currentIndex++;

            _idToText[Controls[currentIndex]] = _utility.GetTextBox("2", true);
            // Every edit of the count rebuilds the column panel, including intermediate text that
            // fails to parse.
            _idToText[Controls[currentIndex]].TextChanged += new TextBoxTextChangedEventDelegate(this.numCol_Changed);
            _idToInputControl[Controls[currentIndex]] = _idToText[Controls[currentIndex]];
            currentIndex++;

        }

        private void numCol_Changed(object sender, TextBoxTextChangedEventArgs args)
        {
            this.PopulateColumnPanel();
        }
        private void fileType_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // The title choice changes which rows both panels need, so both are rebuilt.
            this.PopulateCSVPanel();
            this.PopulateColumnPanel();
        }

    }
}
