/*
 * Shows a dialog for editing a comma-separated list of flamelet values that it reads from and
 * writes back to a BCSettingDialog. The constructor builds a scrollable grid with one numbered
 * label and one text box per value, plus an OK button. The text boxes are filled from
 * GetFlameletParam when the dialog is built. OK joins their text and passes it to
 * SetFlameletParam. Each box is stored under the key "Text" plus its index, and building, filling
 * and OK all look boxes up by that key.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.ICEngine.GUI
{
    public class FlameletPrams : Dialog
    {
        // Global variables
        private BCSettingDialog _dialog;
        int initWidth = 239;
        int initHeight = 300;
        // Components
        private TableLayoutPanel _mainPanel;
        private TableLayoutPanel _paramPanel;
        private ScrollArea _paramArea;
        private Button _ok;
        int _pramNum = 1;

        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();

        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();

        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();

        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        UtilityClass _utility = new UtilityClass();

        UserControl _uc = new UserControl();
    

        public FlameletPrams(BCSettingDialog dialog, int NumOfParam)
        {
            _dialog = dialog;
            // The count passed in is reduced by one, so 4 gives three value rows. The
            // parameterless constructor passes 1, which gives zero rows.
            _pramNum = NumOfParam - 1;
            Location = new Point(100, 150);
            BuildUI();
        }
        public FlameletPrams()
            : this(null, 1)
        { }

        private void BuildUI()
        {
            Text = "Unsteady Flamelet Parametrs";
            Size = new Size(initWidth, initHeight);
     
            BuildDialog();
        }

        private void DetermineButtonState()
        {
        }

        private void BuildDialog()
        {           
            // InitializeControls must run first because InitializeMainPanel adds the _paramArea
            // that it creates.
            InitializeControls();            

            _mainPanel = InitializeMainPanel();

            Size ms = new Size();
            Size mins = new Size();

            ms.Height = initHeight;
            ms.Width = initWidth;

            mins.Height = initHeight - 25;
            mins.Width = initWidth - 25;

            _mainPanel.MaximumSize = ms;
            _mainPanel.MinimumSize = mins;

            SetControl(_mainPanel);
        }

        void ok_Click(object sender, EventArgs args)
        {
            string val = "";
            // Every box's text is followed by a comma, so "10" and "20" produce "10,20,". Indexes
            // with no box are skipped.
            for (int i = 0; i < _pramNum; i++)
            {                
                string id = "Text" + i.ToString();                
                if (_idToText.ContainsKey(id))
                {
                    val += _idToText[id].Text + ",";
                }
            }
            _dialog.SetFlameletParam(val);
            this.Close();
        }

        private TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel mainPanel = new TableLayoutPanel();
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 80);
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 20);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            mainPanel.Controls.Add(_paramArea, 0, 0);
            _paramArea.Visible = true;
            _ok = _utility.GetButton("OK");
            _ok.Click += ok_Click;
            // The main panel has two rows and one column, so the OK button at (1, 0) fits only if
            // the first index is the row. The parameter grid is read the same way.
            mainPanel.Controls.Add(_ok, 1, 0);
            return mainPanel;
        }

        private void InitializeControls()
        {
            _paramArea = new ScrollArea();           
            _paramPanel = new TableLayoutPanel();
            _paramArea.MaximumSize = new Size(initWidth - 30, initHeight-80);
            _paramArea.MinimumSize = new Size(initWidth - 40, initHeight - 85);
            _uc.Controls.Add(_paramPanel);
            _paramArea.SetControl(_uc);            
            PopulatePramList();
            // PopulatePramList must run before PopulatePramPanel, because filling looks up text
            // boxes that PopulatePramList creates.
            PopulatePramPanel();
        }

        private void PopulatePramList()
        {
            // Two header rows are added to the value rows at 23 units each. For example, 3 values
            // give 23 × 5 = 115.
            int maxHeight = 23 * (_pramNum + 2);

            _paramPanel.MaximumSize = new Size(initWidth - 32, maxHeight);
            _paramPanel.MinimumSize = new Size(initWidth - 40, maxHeight - 5);
            _uc.MaximumSize = new Size(initWidth - 32, maxHeight);
            _uc.MinimumSize = new Size(initWidth - 40, maxHeight - 5);
            _paramPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            _paramPanel.Columns.Add(TableLayoutSizeType.Percent, 50);
            _paramPanel.Columns.Add(TableLayoutSizeType.Percent, 20);

            int rowCount = _pramNum + 2;
            // Integer division sets each row's share. Five rows get 20 percent each, while three
            // rows get 33 each, which totals 99.
            int width = 100/rowCount;
            for (int row = 0; row < rowCount; row++)
            {
                _paramPanel.Rows.Add(TableLayoutSizeType.Percent, width); 
            }

            UtilityClass _utility = new UtilityClass();
            _paramPanel.Controls.Add(_utility.GetLabel("Flamelet"), 0, 0);
            _paramPanel.Controls.Add(_utility.GetLabel("Start CA(deg)"), 0, 1);

            for (int j = 0; j < _pramNum; j++)
            {
                string id = "Label" + j.ToString();
                // Labels are numbered from 2, so the first value row is labelled "2".
                _idToLabel[id] = _utility.GetLabel((j+2).ToString());
                _paramPanel.Controls.Add(_idToLabel[id], j + 1, 0);

                id = "Text" + j.ToString();
                // Each box starts at "0" and keeps that text unless PopulatePramPanel finds a
                // saved value for its index.
                _idToText[id] = _utility.GetTextBox("0", true);
                _idToInputControl[id] = _idToText[id];
                _paramPanel.Controls.Add(_idToText[id], j + 1, 1);               
            }
        }
        private void PopulatePramPanel()
        {
            string val = "";
            // With no owning dialog, val stays empty and every box keeps its default.
            if (_dialog != null)
                _dialog.GetFlameletParam(ref val);
            string[] vals = val.Split(',');
            for (int i = 0; i < _pramNum; i++)
            {
                String id = "Text" + i.ToString();
                // Both checks are needed. A short saved list leaves the later boxes unchanged, and
                // the empty entry after a trailing comma is ignored. For example, "10,20," splits
                // into "10", "20" and "".
                if(_idToText.ContainsKey(id) && i < vals.Length && !string.IsNullOrEmpty(vals[i]))
                    _idToText[id].Text = vals[i];
            }
        }

    }
}
