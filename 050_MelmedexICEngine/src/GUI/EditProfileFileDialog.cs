/*
 * Shows the text of a file in an editable rich text box, in a dialog whose only button, OK, closes
 * it. The constructor builds everything at once. It first creates the controls, then builds a
 * one-column table panel, and that layout step reads the file line by line into the text box. So
 * the file is read while the dialog is being constructed.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.ICEngine.GUI
{
    public class EditProfileFileDialog : Dialog
    {
        int initWidth = 400;
        int initHeight = 400;

        BCSettingDialog _dialog;
        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        UtilityClass _utility = new UtilityClass();

        string _filePath;

        TableLayoutPanel _mainPanel;
        RichTextBox _fileContent;
        Button _ok;

        public EditProfileFileDialog(BCSettingDialog dialog, string iFilePath)
        {
            _dialog = dialog;
            _filePath = iFilePath;
            this.Location = new Point(100, 150);
            this.BuildUI();
        }

        /// <summary>
        /// Passes an empty path, so PopulateContents returns early and the text box starts empty.
        /// </summary>
        public EditProfileFileDialog() : this(null, "")
        {
        }

        private void BuildUI()
        {
            this.Text = "Copy Boundary Condition";
            this.Size = new Size(this.initWidth, this.initHeight);
            BuildDialog();
        }

        private void DetermineButtonState()
        {
        }

        private void BuildDialog()
        {
            // Must run before InitializeMainPanel, which places _fileContent and fills it through
            // PopulateContents; both steps need the RichTextBox created here.
            this.InitializeControls();

            this._mainPanel = this.InitializeMainPanel();

            Size maxSize = new Size();
            Size minSize = new Size();
            maxSize.Height = this.initHeight;
            maxSize.Width = this.initWidth;
            minSize.Height = this.initHeight - 25;
            minSize.Width = this.initWidth - 25;

            this.SetControl(this._mainPanel);
        }

        private void ok_Click(Object sender, EventArgs args)
        {
            this.Close();
        }

        private TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel mainPanel = new TableLayoutPanel();

            // Rows are 5, 75, 5 and 15 units. Controls.Add takes the row, then the column, so the
            // text box goes in the 75-unit row 1 and the OK button in the 15-unit row 3.
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 5);
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 75);
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 5);
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 15);

            mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 100);

            mainPanel.Controls.Add(this._fileContent,1,0);

            PopulateContents();

            this._ok = this._utility.GetButton("OK");
            this._ok.Click += new EventDelegate(this.ok_Click);

            mainPanel.Controls.Add(this._ok, 3, 0);

            return mainPanel;
        }

        private void InitializeControls()
        {
            List<string> labelList = new List<string>();

            labelList.Add("Select Zones to Copy");

            for (int index = 0; index < labelList.Count; index++)
            {
                // Labels are keyed by their own caption text, so a repeated caption would replace
                // the earlier label.
                _idToLabel[labelList[index]] = _utility.GetLabel(labelList[index]);
            }

            this._fileContent = new RichTextBox();
            this._fileContent.IsReadOnly = false;
        }

        private void PopulateContents()
        {
            // A null or empty path leaves the text box as it is. Otherwise a missing or unreadable
            // file makes StreamReader throw, and the exception propagates out of the constructor.
            if(string.IsNullOrEmpty(this._filePath))
            {
                return;
            }
            this._fileContent.Text = "";
            using (System.IO.StreamReader sr = new System.IO.StreamReader(this._filePath))
            {
                string line;
                // ReadLine drops each line terminator and the loop appends "\n" instead, so CRLF
                // files show LF endings and non-empty content always ends with a newline.
                while ((line = sr.ReadLine()) != null)
                {
                    this._fileContent.AppendText(line + "\n");
                }
            }
        }
    }
}
