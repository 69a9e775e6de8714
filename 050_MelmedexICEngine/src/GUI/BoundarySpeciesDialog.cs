/*
 * Builds a scrolling grid for entering a fuel value and an oxidizer value for each species, and
 * passes those values between the grid and the BCSettingDialog it was created with. Construction
 * first sets up the scroll area and fills the grid from the dialog's species list, then wraps the
 * scroll area in a one-cell main panel. PopulatePramList can be called again to rebuild the rows,
 * and it then loads stored values from the dialog through PopulatePramPanel.
 * GetBoundarySpeciesDataFromPanel reads the text boxes back into "fuel,oxid" strings keyed by
 * species name.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ICEngine.GUI
{
    public class BoundarySpeciesDialog : TableLayoutPanel
    {
        Int32 _numOfSpecies;
        List<String> _SpeciesString;
        BCSettingDialog _dialog;

        Int32 initWidth = 450;
        Int32 initHeight = 450;

        TableLayoutPanel _mainPanel;

        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        Dictionary<string, RadioButton> _idToRadioButton = new Dictionary<string, RadioButton>();

        Dictionary<string, string> _textToButton = new Dictionary<string, string>();
        UtilityClass _utility = new UtilityClass();

        TableLayoutPanel _boundarySpeciesPanel;
        ScrollArea _boundarySpeciesArea;
        UserControl _boundarySpeciesUC;

        /// <summary>
        /// The dialog is used during construction to read the species list and the stored boundary
        /// data, so it must be non-null here.
        /// </summary>
        public BoundarySpeciesDialog(BCSettingDialog dialog)
        {
            _dialog = dialog;
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            this.BuildUI();
        }

        public BoundarySpeciesDialog()
            : this(null)
        {
        }

        private void BuildUI()
        {
            // InitializeControls must run first, because InitializeMainPanel places
            // _boundarySpeciesArea into the main panel and that area is created there.
            InitializeControls();
            BuildDialog();
        }

        private void DetermineButtonState()
        {
            return;
        }

        private void BuildDialog()
        {
            _mainPanel = this.InitializeMainPanel();
            _SpeciesString = _dialog.GetSpeciesList();
            _numOfSpecies = _SpeciesString.Count;

            this.Columns.Add(TableLayoutSizeType.Percent, 100);
            this.Rows.Add(TableLayoutSizeType.Percent, 100);
            this.Controls.Add(_mainPanel, 0, 0);
        }

        private TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel mainPanel = new TableLayoutPanel();
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            mainPanel.Controls.Add(_boundarySpeciesArea, 0, 0);
            return mainPanel;
        }

        private void InitializeControls()
        {
            _boundarySpeciesArea = new ScrollArea();
            _boundarySpeciesPanel = new TableLayoutPanel();
            _boundarySpeciesUC = new UserControl();
            // With the 450 by 450 base size, the scroll area is kept between 410 by 310 and 420 by
            // 320.
            _boundarySpeciesArea.MaximumSize = new Size(initWidth-30, initHeight-130);
            _boundarySpeciesArea.MinimumSize = new Size(initWidth-40, initHeight - 140);
            _boundarySpeciesUC.Controls.Add(_boundarySpeciesPanel);
            _boundarySpeciesArea.SetControl(_boundarySpeciesUC);
            this.PopulatePramList();
        }

        public void PopulatePramList()
        {
            _SpeciesString = _dialog.GetSpeciesList();
            _numOfSpecies = _SpeciesString.Count;

            // Height allows 25 units for each species plus two rows, so 3 species give a maximum
            // of 125 and a minimum of 115.
            _boundarySpeciesPanel.MaximumSize = new Size(initWidth - 32, 25 * (_numOfSpecies + 2) );
            _boundarySpeciesPanel.MinimumSize = new Size(initWidth - 40, 25 * (_numOfSpecies + 2) - 10);
            _boundarySpeciesUC.MaximumSize = new Size(initWidth - 32, 25 * (_numOfSpecies + 2) );
            _boundarySpeciesUC.MinimumSize = new Size(initWidth - 40, 25 * (_numOfSpecies + 2) - 10);
            // Rows, columns and controls are cleared so the panel can be rebuilt when the species
            // list changes.
            _boundarySpeciesPanel.Rows.Clear();
            _boundarySpeciesPanel.Columns.Clear();
            _boundarySpeciesPanel.Controls.Clear();

            _boundarySpeciesPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            _boundarySpeciesPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            _boundarySpeciesPanel.Columns.Add(TableLayoutSizeType.Percent, 40);

            // Only the text, input and label maps are reset, so each rebuild makes fresh controls
            // that start at "0" before stored values are applied.
            _idToText.Clear();
            _idToInputControl.Clear();
            _idToLabel.Clear();

            int npanels = _numOfSpecies + 2;
            // Integer division, so 3 species give 5 rows of 20 percent each, while 7 species give
            // 9 rows of 11 percent and the remainder is lost.
            int height = 100 / npanels;
            for (int i = 0; i < npanels; i++)
            {
                _boundarySpeciesPanel.Rows.Add(TableLayoutSizeType.Percent, height);
            }

            UtilityClass Uclass = new UtilityClass();

            // Controls.Add takes the row, then the column: header labels fill row 0 and each
            // species fills row i + 1, so the table is laid out with species down and Species,
            // Fuel and Oxid as columns.
            _boundarySpeciesPanel.Controls.Add(Uclass.GetLabel("Species"), 0, 0);
            _boundarySpeciesPanel.Controls.Add(Uclass.GetLabel("Fuel"), 0, 1);
            _boundarySpeciesPanel.Controls.Add(Uclass.GetLabel("Oxid"), 0, 2);

            for (int i = 0; i < _numOfSpecies; i++)
            {
                // If a species name appears twice in the list, these ContainsKey checks give both
                // rows the same label and text box objects.
                if (!_idToLabel.ContainsKey(_SpeciesString[i])) { _idToLabel[_SpeciesString[i]] = Uclass.GetLabel(_SpeciesString[i].ToString()); }
                _boundarySpeciesPanel.Controls.Add(_idToLabel[_SpeciesString[i]], i + 1, 0);

                String ID;

                String inial = "0";
                ID = "TextFuel" + _SpeciesString[i];
                if (!_idToText.ContainsKey(ID))
                {
                    _idToText[ID] = Uclass.GetTextBox(inial, true);
                }
                _idToInputControl[ID] = _idToText[ID];
                _boundarySpeciesPanel.Controls.Add(_idToText[ID], i + 1, 1);

                inial = "0";
                ID = "TextOxide" + _SpeciesString[i];
                if (!_idToText.ContainsKey(ID))
                {
                    _idToText[ID] = Uclass.GetTextBox(inial, true);
                }
                _idToInputControl[ID] = _idToText[ID];
                _boundarySpeciesPanel.Controls.Add(_idToText[ID], i + 1, 2);
            }

            // Stored values are applied only after every text box exists, because
            // PopulatePramPanel looks the boxes up by ID.
            PopulatePramPanel();
        }

        private void PopulatePramPanel()
        {
            Dictionary<string, string> dTable = new Dictionary<string, string>();
            // Each value is expected to be a comma-separated string whose first field is the fuel
            // value and whose second is the oxidizer value.
            _dialog.GetBoundarySpeciesData(ref dTable);
            string sID;
            // Keys with no matching text box, such as species not in the current list, are
            // skipped.
            foreach (string key in dTable.Keys)
            {
                sID = "TextFuel" + key;
                string[] strArray = dTable[key].Split(',');
                // At least three fields are required, so "0.2,0.8,x" sets fuel to 0.2 and oxid to
                // 0.8, while "0.2,0.8" sets neither. An empty field leaves the box at its current
                // text.
                if (_idToText.ContainsKey(sID) && strArray.Length>=3 && !String.IsNullOrEmpty(strArray[0]))
                {
                    _idToText[sID].Text = strArray[0];
                }
                sID = "TextOxide" + key;
                if (_idToText.ContainsKey(sID) && strArray.Length >= 3 && !String.IsNullOrEmpty(strArray[1]))
                {
                    _idToText[sID].Text = strArray[1];
                }
            }
        }

        /// <summary>
        /// This relies on _SpeciesString and the text boxes coming from the same PopulatePramList
        /// call, because each species must have both IDs in _idToText.
        /// </summary>
        public void GetBoundarySpeciesDataFromPanel(ref Dictionary<String, String> lOutDictionary)
        {
            // The dictionary is cleared first, so it holds only species in the current list.
            lOutDictionary.Clear();

            for (int i = 0; i < _numOfSpecies; i++)
            {
                String ID;
                ID = "TextFuel" + _SpeciesString[i];
                // Each value has exactly two fields, for example fuel "0.1" and an empty oxid box
                // give "0.1,".
                string val  = _idToText[ID].Text + ',' ;
                ID = "TextOxide" + _SpeciesString[i];
                val += _idToText[ID].Text;
                lOutDictionary[_SpeciesString[i]] = val;
            }
        }
    }
}
