/*
 * Builds a dialog for creating or editing one boundary condition on a mesh zone, and turns what
 * the user enters into a "key=value;" description string that it hands to the owning
 * BCSettingDialog. Every widget is created once and stored in dictionaries keyed by property name;
 * the layout methods only re-place these cached controls, so values survive a change of boundary
 * type. _idToInputControl is the shared key set: GetSavingString reads every value through it, and
 * RefreshData writes parsed values back through it. When _Operation is 2, the stored description
 * of the owner's selected condition is parsed into the controls before and after the panels are
 * laid out.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melviren.SceneGraph.View;
using Melmedex.UI.Toolkit.Drawing;
using Button = Melmedex.UI.Toolkit.Button;
using CheckBox = Melmedex.UI.Toolkit.CheckBox;
using CheckState = Melmedex.UI.Toolkit.CheckState;
using ComboBox = Melmedex.UI.Toolkit.ComboBox;
using Control = Melmedex.UI.Toolkit.Control;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;
using Label = Melmedex.UI.Toolkit.Label;
using ListBox = Melmedex.UI.Toolkit.ListBox;
using Point = Melmedex.UI.Toolkit.Drawing.Point;
using Size = Melmedex.UI.Toolkit.Drawing.Size;
using TextBox = Melmedex.UI.Toolkit.TextBox;

namespace Melmedex.ICEngine.GUI
{
    /// <summary>
    /// BoundaryConditions Create Dialog
    /// </summary>
    public class BoundaryConditionsCreateDialog : Dialog
    {
        /// <summary>
        /// Full dialog size; BuildDialog also derives the main panel's maximum and minimum sizes
        /// from these two values.
        /// </summary>
        private int initWidth = 650;
        private int initHeight = 400;
        private Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        /// <summary>
        /// Maps each serialized key to the control that holds its value. Keys are property names,
        /// "Type", "&lt;name&gt; ProfOption" and "species_&lt;name&gt;"; a key used in
        /// GetSavingString must exist here or the lookup throws.
        /// </summary>
        private Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        private Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        private UtilityClass _utility = new UtilityClass();
        /// <summary>
        /// "Parameter" check boxes, created only for Gauge Pressure, Mass Flow Rate and
        /// Temperature; each one adds an extra "&lt;key&gt;|Parameter=" entry to the saved
        /// description.
        /// </summary>
        private Dictionary<string, CheckBox> _idToParaCheckBox = new Dictionary<string, CheckBox>();

        private BCSettingDialog _dialog;
        private TabControl _bcTabs = new TabControl();
        private TableLayoutPanel _attributePanel = new TableLayoutPanel();
        private TableLayoutPanel _mainPanel;
        private ListBox _zoneList;

        private TableLayoutPanel _speciesPanel = new TableLayoutPanel();
        private ScrollArea _spciesScroll = new ScrollArea();
        private UserControl _speciesUC = new UserControl();
        /// <summary>
        /// 1 selects create mode (Create button, editable zone list); 2 selects edit mode (OK
        /// button, zone list disabled, values loaded from the owner).
        /// </summary>
        private int _Operation;

        /// <summary>
        /// Fields are set before BuildUI because every builder reads _dialog for labels, boxes and
        /// combos and reads _Operation for mode-specific steps.
        /// </summary>
        public BoundaryConditionsCreateDialog(int Operation, BCSettingDialog dialog)
            {
                _dialog = dialog;
                _Operation = Operation;

                Location = new Point(100, 100);
                BuildUI();
            }

        public BoundaryConditionsCreateDialog()
            : this(1, null)
        {
        }

        private void BuildUI()
        {
            // Any value other than 1 gets the edit title, but the buttons and data loading check
            // for exactly 1 or 2.
            if (_Operation == 1)
            {
                Text = "Create Boundary Conditions";
            }
            else
            {
                Text = "Edit Boundary Conditions";
            }
        
            Size = new Size(initWidth, initHeight);
            // Must run before BuildDialog: the panel builders look up the labels, text boxes and
            // combos that InitializeControls puts into the dictionaries.
            InitializeControls();

            BuildDialog();
        }


        void DetermineButtonState()
        {
        }

        /// <summary>
        /// Sets up the main panel
        /// </summary>
        void BuildDialog()
        {
            _mainPanel = InitializeMainPanel();
            // Start scaling from this size when scaling up 
            // Used to make scaling of tables etc nicer
            Size s = new Size();
            // s1 is 75 smaller than s in each direction: 650x400 gives a maximum of 650x400 and a
            // minimum of 575x325.
            Size s1 = new Size();
            s.Height = initHeight;
            s.Width = initWidth;
            s1.Height = initHeight - 75;
            s1.Width = initWidth - 75;
            _mainPanel.MaximumSize = s;
            _mainPanel.MinimumSize = s1;
            SetControl(_mainPanel);
        }

        private TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel retVal = new TableLayoutPanel();
            // A grid of four percent-sized tracks in one direction and six in the other; the zone
            // list, type panel, tabs and button panel are placed by index into it.
            retVal.Columns.Add(TableLayoutSizeType.Percent, 5);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 30);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 60);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 5);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 5);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 8);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 7);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 63);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 5);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 12);

            int rows = 1;
            _idToLabel["Zones"] = _dialog.GetLabel("Zones");
            retVal.Controls.Add(_idToLabel["Zones"], 1, rows);
            retVal.Controls.Add(_zoneList, 2, rows, 2, 1);
            // The type panel also creates the "Type" combo, which the property and species list
            // methods read, so it has to be built before any Populate call.
            retVal.Controls.Add(InitializeBCTypePanel(), 1, rows + 1, 2, 1);

            // Tabs are cleared first so that building the panel again does not add duplicate tabs.
            _bcTabs.Tabs.Clear();
            // The Species tab appears only for solution type 3. Its nested panel sits inside
            // _speciesUC inside a scroll area, so a long species list scrolls instead of
            // stretching the dialog.
            if (ICUtility.getsolutionType() == 3)
                {
                
                Tab mainAttritesTab = new Tab("Basic");
                mainAttritesTab.SetControl(_attributePanel);
                _bcTabs.Tabs.Add(mainAttritesTab);

                Tab speciesTab = new Tab("Species");
                TableLayoutPanel speciesPanel = new TableLayoutPanel();
                speciesPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
                speciesPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
                _spciesScroll.MaximumSize = new Size(360, 220);
                _spciesScroll.MinimumSize = new Size(350, 200);
                _speciesUC.Controls.Add(_speciesPanel);
                _spciesScroll.SetControl(_speciesUC);
                speciesPanel.Controls.Add(_spciesScroll, 0, 0);
                speciesTab.SetControl(speciesPanel);
                _bcTabs.Tabs.Add(speciesTab);
                }
            else
                {
                Tab mainAttritesTab = new Tab("Basic");
                mainAttritesTab.SetControl(_attributePanel);
                _bcTabs.Tabs.Add(mainAttritesTab);          
                }
            retVal.Controls.Add(_bcTabs, 3, rows +1);

            // First load in edit mode: it sets the Type combo from the stored string before the
            // panels are laid out, so the property and species lists match the saved type.
            if (_Operation == 2)
            {
                RefreshData();
            }

            PopulatePropertPanel();
            PopulateSpeciesPanel();
            retVal.Controls.Add(InitializeOkButtonPanel(), 5, 0, 1,4);

            // PopulateZoneList clears the zone list, including the entry RefreshData selected.
            // AddNewProfile refills the profile combos. The second RefreshData below restores the
            // zone selection and sets the species and profile values whose controls or choices did
            // not exist on the first pass.
            PopulateZoneList();
            AddNewProfile();
            if (_Operation == 2)
            {
                RefreshData();
            }
            
            return retVal;
        }

        /// <summary>
        /// Button strip. In create mode the Create button calls apply_Click, which keeps the dialog
        /// open after a successful add. In edit mode OK calls edit_Click, which closes it. Close is
        /// added in both modes.
        /// </summary>
        private TableLayoutPanel InitializeOkButtonPanel()
        {
            TableLayoutPanel retVal = new TableLayoutPanel();
            retVal.Rows.Add(TableLayoutSizeType.Percent, 80);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 20);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 30);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 5);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 30);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 5);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 30);

            if (_Operation == 1)
            {
                _idToButton["Apply"] = _dialog.GetButton("Create");
                _idToButton["Apply"].Click += apply_Click;
                retVal.Controls.Add(_idToButton["Apply"], 0, 0);
            }

            if (_Operation == 2)
            {
                _idToButton["Edit"] = _dialog.GetButton("OK");
                _idToButton["Edit"].Click += edit_Click;
                retVal.Controls.Add(_idToButton["Edit"], 0, 0);
            }

            _idToButton["Cancel"] = _dialog.GetButton("Close");
            _idToButton["Cancel"].Click += cancel_Click;
            retVal.Controls.Add(_idToButton["Cancel"], 0, 4);
            return retVal;
        }

        private void cancel_Click(object sender, EventArgs args)
        {
            Close();
        }

        /// <summary>
        /// Changing the boundary type rebuilds both panels from the cached controls, so values
        /// already typed for shared keys such as Temperature are kept.
        /// </summary>
        private void bctypchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulatePropertPanel();
            PopulateSpeciesPanel();
        }

        /// <summary>
        /// The type combo offers four boundary types; its text drives GetPrpertystringList,
        /// GetSpciesPrpertyTtringList, GetSpciesStringList and toDisplayInputOption.
        /// </summary>
        private TableLayoutPanel InitializeBCTypePanel()
        {
            TableLayoutPanel retVal = new TableLayoutPanel();
            retVal.Rows.Add(TableLayoutSizeType.Percent, 50);
            retVal.Rows.Add(TableLayoutSizeType.Percent, 50);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 35);
            retVal.Columns.Add(TableLayoutSizeType.Percent, 65);

            _idToLabel["Type"] = _dialog.GetLabel("Type");
            retVal.Controls.Add(_idToLabel["Type"], 0, 0);

            List<string> keyList = new List<string> ();
            keyList.Clear();
            keyList.Add("wall");
            keyList.Add("pressure-outlet");
            keyList.Add("pressure-inlet");
            keyList.Add("mass-flow-inlet");
            _idToCombo["Type"] = _dialog.GetCombo(keyList, 0);
            // Registering the combo under "Type" makes the boundary type the first entry in the
            // saved description and lets RefreshData restore it.
            _idToInputControl["Type"] = _idToCombo["Type"];
            _idToCombo["Type"].SelectionChanged += bctypchanged_Changed;
            retVal.Controls.Add(_idToCombo["Type"], 1, 0);           
            return retVal;
        }

        /// <summary>
        /// Returns the property names shown on the Basic tab for the current type. The names double
        /// as dictionary keys, so they must match the keys created in InitializeControls. An
        /// unrecognized type yields an empty list.
        /// </summary>
        List<string> GetPrpertystringList()
        {
            List<string> picklist = new List<string>();
            if (_idToCombo["Type"].Text == "wall")
            {
                // Slipwall is offered only when the solution type is 2, so a wall shows either
                // Slipwall and Temperature or only Temperature.
                if (ICUtility.getsolutionType() == 2)
                  picklist.Add("Slipwall");
                picklist.Add("Temperature");
            }
            else if (_idToCombo["Type"].Text == "pressure-inlet" || _idToCombo["Type"].Text == "pressure-outlet")
            {
                picklist.Add("Gauge Pressure");
                picklist.Add("Temperature");
            }
            else if (_idToCombo["Type"].Text == "mass-flow-inlet")
            {
                picklist.Add("Mass Flow Rate");
                picklist.Add("Temperature");
            }
            return picklist;
        }

        /// <summary>
        /// Returns the names of the scalar inputs that get a text box and a profile combo on the
        /// Species tab. The list is empty for walls and for any species model other than the two
        /// named here. Inert Stream is added only when the owner reports an inert stream.
        /// </summary>
        List<string> GetSpciesPrpertyTtringList()
        {
            List<string> picklist = new List<string>();
            string speciesModel = _dialog.getSpciesModel();
            if (_idToCombo["Type"].Text == "wall")
            {
                return picklist;
            }
            if (speciesModel == "Partial Premixed")
            {
                picklist.Add("Mean Mixture Fraction");
                picklist.Add("Mixture Fraction Variance");
                picklist.Add("Progress Variable");

                if (_dialog.isInert())
                    picklist.Add("Inert Stream");

            }
            else if (speciesModel == "Diesel Unsteady Flamelet")
            {
                picklist.Add("Mean Mixture Fraction");
                picklist.Add("Mixture Fraction Variance");

                if (_dialog.isInert())
                    picklist.Add("Inert Stream");
            }
            return picklist;
        }
        
        /// <summary>
        /// Individual species get inputs only with the Laminar Finite Rate model on a non-wall
        /// boundary; the names come from the owner's species list.
        /// </summary>
        List<string> GetSpciesStringList()
        {
            List<string> picklist = new List<string>();
            string speciesModel = _dialog.getSpciesModel();
            if (speciesModel == "Laminar Finite Rate" && (_idToCombo["Type"].Text != "wall"))
            {
                picklist = _dialog.GetSpeciesList();
               
            }
            return picklist;
        }

        private void PopulateZoneList()
        {
            _zoneList.Items.Clear();
            List<string> nsList = new List<string>();
            // Zone names come from ICUtility.GetNSList and are sorted. Any name containing
            // "periodic", "intf" or "sym" anywhere is left out, since LastIndexOf returns -1 only
            // when the text is absent.
            nsList = (ICUtility.GetNSList(1, null));
            nsList.Sort();
            for (int i = 0; i < nsList.Count; i++)
            {
                if (nsList[i].LastIndexOf("periodic") >= 0 || nsList[i].LastIndexOf("intf") >= 0 || nsList[i].LastIndexOf("sym") >= 0)
                    continue;
                else
                {
                    _zoneList.Items.Add(nsList[i]);
                }

            }

        }
       
        private void PopulateSpeciesPanel()
        {
            // The panel is emptied before the wall check, so switching to a wall leaves an empty
            // Species tab.
            _speciesPanel.Controls.Clear();
            _speciesPanel.Rows.Clear();
            _speciesPanel.Columns.Clear();
            if (_idToCombo["Type"].Text == "wall")
            {
                return;
            }
            List<string> SpeciesConfigPropList = GetSpciesPrpertyTtringList();
             List<string> specieslist = GetSpciesStringList();
             int totItems = SpeciesConfigPropList.Count + specieslist.Count;
             // The height allows 30 per item plus two spare: Partial Premixed with an inert stream
             // gives 4 items, so the height is 180 and the minimum is 170.
             int initheight = (totItems + 2) * 30;
             _speciesPanel.MaximumSize = new Size(400, initheight);
             _speciesPanel.MinimumSize = new Size(390, initheight - 10);
            _speciesUC.MaximumSize = new Size(400, initheight );
            _speciesUC.MinimumSize = new Size(390, initheight - 10);
            _speciesPanel.Columns.Add(TableLayoutSizeType.Percent, 41);
            _speciesPanel.Columns.Add(TableLayoutSizeType.Percent, 27);
            _speciesPanel.Columns.Add(TableLayoutSizeType.Percent, 31);
            _speciesPanel.Columns.Add(TableLayoutSizeType.Percent, 1);
            int extraRows = totItems + 2;
            // Integer division: with 4 items, extraRows is 6 and each track gets 16 percent. The
            // <= loop adds extraRows + 1 tracks, 7 here.
            int rowpersentage = 100 / extraRows;
            for (int i = 0; i <= extraRows; i++)
                _speciesPanel.Rows.Add(TableLayoutSizeType.Percent, rowpersentage);

            int initrows = 0; 
            
            // Each species property gets a stack of label, text box and profile combo at positions
            // i + 1 with levels 0, 1 and 2. Each control is created only if missing, so values
            // persist across rebuilds.
            for (int i = 0; i < SpeciesConfigPropList.Count; i++)
            {
                if (!_idToLabel.ContainsKey(SpeciesConfigPropList[i]))
                    _idToLabel[SpeciesConfigPropList[i]] = _dialog.GetLabel(SpeciesConfigPropList[i]);
           
                _speciesPanel.Controls.Add(_idToLabel[SpeciesConfigPropList[i]], i + 1, initrows);

                if (!_idToText.ContainsKey(SpeciesConfigPropList[i]))
                    _idToText[SpeciesConfigPropList[i]] = _dialog.GetTextBox("0", true);

                _idToInputControl[SpeciesConfigPropList[i]] = _idToText[SpeciesConfigPropList[i]];
                _speciesPanel.Controls.Add(_idToText[SpeciesConfigPropList[i]], i + 1, initrows + 1);

                string profilestring = SpeciesConfigPropList[i] + " ProfOption";

                if (!_idToCombo.ContainsKey(profilestring))
                {
                    List<string> keyList = new List<string>();
                    // The profile combo starts with no items and shares
                    // profilecombochanged_Changed with the Basic tab combos; AddNewProfile below
                    // fills in the profile choices.
                    _idToCombo[profilestring] = _dialog.GetCombo(keyList, 1);
                    _idToCombo[profilestring].SelectionChanged += profilecombochanged_Changed;
                }
                _idToInputControl[profilestring] = _idToCombo[profilestring];
                _speciesPanel.Controls.Add(_idToCombo[profilestring], i + 1, initrows + 2);
               
            }

             // Individual species follow the property stacks, at offset
             // SpeciesConfigPropList.Count + i + 1. Each has only a label and a text box, with its
             // value stored under "species_" plus the name so it cannot collide with a property
             // key.
             int initcolumn = SpeciesConfigPropList.Count;

             for (int i = 0; i < specieslist.Count; i++)
             {
                 if (!_idToLabel.ContainsKey(specieslist[i]))
                     _idToLabel[specieslist[i]] = _dialog.GetLabel(specieslist[i]);

                 _speciesPanel.Controls.Add(_idToLabel[specieslist[i]], initcolumn + i + 1, initrows);

                 string actuallkey = "species_" + specieslist[i];
                 if (!_idToText.ContainsKey(actuallkey))
                     _idToText[actuallkey] = _dialog.GetTextBox("0", true);


                 _idToInputControl[actuallkey] = _idToText[actuallkey];
                 _speciesPanel.Controls.Add(_idToText[actuallkey], initcolumn + i + 1, initrows + 1);
             }

            AddNewProfile();

            // Run after AddNewProfile so that enablement reflects the combos' current text for the
            // freshly placed controls.
            DisableProfileRelatedControls();

        }

        /// <summary>
        /// Shared by every profile combo. Any choice other than "PROFILE EDITOR" re-evaluates which
        /// text boxes are editable. "PROFILE EDITOR" opens the profile plot dialog modally and then
        /// refreshes all profile combos, so a profile created there can be picked.
        /// </summary>
        private void profilecombochanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            ComboBox pCombo = (ComboBox)sender;
            if (pCombo.Text != "PROFILE EDITOR")
            {
                DisableProfileRelatedControls();

            }
            if (pCombo.Text == "PROFILE EDITOR")
            {
                SceneGraphView _changeViewGraphics = new
                    SceneGraphView("GraphicsDispaly");

                // The using block disposes the profile dialog once it closes; AddNewProfile runs
                // after ShowDialog returns.
                using (ViewProfPlot viewProfdlg = new ViewProfPlot(_changeViewGraphics, _dialog, 0))
                {
                    viewProfdlg.ShowDialog();
                    AddNewProfile();
                }
                 
            }
        }

        /// <summary>
        /// A value box is editable only while its paired profile combo reads "Constant"; otherwise
        /// the value comes from a profile and the box and its Parameter check box are disabled.
        /// </summary>
        void DisableProfileRelatedControls()
        {
            List<string> SpeciesConfigPropList = GetSpciesPrpertyTtringList();
            for (int i = 0; i < SpeciesConfigPropList.Count; i++)
            {
                string profilestring = SpeciesConfigPropList[i] + " ProfOption";
                // Species properties are skipped until both their combo and their text box exist,
                // which PopulateSpeciesPanel guarantees after its first run for that property.
                if(_idToCombo.ContainsKey(profilestring) && _idToText.ContainsKey(SpeciesConfigPropList[i]))
                    if(_idToCombo[profilestring].Text == "Constant")
                        _idToText[SpeciesConfigPropList[i]].Enabled = true;
                    else
                        _idToText[SpeciesConfigPropList[i]].Enabled = false;
            }

            // One "Profile Option" combo governs both Gauge Pressure and Mass Flow Rate, because a
            // given boundary type shows at most one of them.
            if(_idToCombo["Profile Option"].Text == "Constant")
            {
                _idToText["Gauge Pressure"].Enabled = true;
                _idToParaCheckBox["Gauge Pressure"].Enabled = true;
                _idToText["Mass Flow Rate"].Enabled = true;
                _idToParaCheckBox["Mass Flow Rate"].Enabled = true;
            }
            else
            {
                _idToText["Gauge Pressure"].Enabled = false;
                _idToParaCheckBox["Gauge Pressure"].Enabled = false;
                _idToText["Mass Flow Rate"].Enabled = false;
                _idToParaCheckBox["Mass Flow Rate"].Enabled = false;
            }

            if (_idToCombo["Temperature Profile Option"].Text == "Constant")
            {
                _idToText["Temperature"].Enabled = true;
                _idToParaCheckBox["Temperature"].Enabled = true;
            }
            else
            {
                _idToText["Temperature"].Enabled = false;
                _idToParaCheckBox["Temperature"].Enabled = false;
            }

        }



        /// <summary>
        /// Lays out the Basic tab: for property i, its label, input control and optional Parameter
        /// check box go at position i + 1 on levels 0, 1 and 2. When the list is empty the method
        /// returns before clearing, so the previous layout stays.
        /// </summary>
        private void PopulatePropertPanel()
        {

            List<string> PrpertystringList = GetPrpertystringList();
            if (PrpertystringList.Count <= 0)
                return;
            _attributePanel.Controls.Clear();
            _attributePanel.Rows.Clear();
            _attributePanel.Columns.Clear();
            _attributePanel.Columns.Add(TableLayoutSizeType.Percent, 34);
            _attributePanel.Columns.Add(TableLayoutSizeType.Percent, 28);
            _attributePanel.Columns.Add(TableLayoutSizeType.Percent, 4);
            _attributePanel.Columns.Add(TableLayoutSizeType.Percent, 34);

            int extraRows = 6;
            int rowpersentage = 100 / extraRows;
            // 100 / 6 gives 16 percent per track, and the <= loop adds seven tracks.
            for (int i = 0; i <= extraRows; i++)
                _attributePanel.Rows.Add(TableLayoutSizeType.Percent, rowpersentage);

            int initrow = 0;
            for (int i = 0; i < PrpertystringList.Count; i++)
            {
                _attributePanel.Controls.Add(_idToLabel[PrpertystringList[i]], i + 1, initrow);
                _attributePanel.Controls.Add(_idToInputControl[PrpertystringList[i]], i + 1, initrow + 1);
                if (_idToParaCheckBox.ContainsKey(PrpertystringList[i]))
                    _attributePanel.Controls.Add(_idToParaCheckBox[PrpertystringList[i]], i + 1, initrow + 2);
                
            }

            if (toDisplayInputOption())
            {
                // The profile combos share the position of the property they control. For
                // pressure-inlet (Count 2), Profile Option goes at 1 under Gauge Pressure and
                // Temperature Profile Option at 2 under Temperature. For a plain wall (Count 1),
                // only the temperature combo is placed, at 1.
                _attributePanel.Controls.Add(_idToInputControl["Profile Option"], PrpertystringList.Count - 1, initrow + 3);

            }
            _attributePanel.Controls.Add(_idToInputControl["Temperature Profile Option"], PrpertystringList.Count, initrow + 3);
            
        }

        /// <summary>
        /// True for every type except wall, so walls never show the pressure or mass-flow profile
        /// combo.
        /// </summary>
        bool toDisplayInputOption()
        {
            if (_idToCombo["Type"].Text == "pressure-inlet" || _idToCombo["Type"].Text == "pressure-outlet" || _idToCombo["Type"].Text == "mass-flow-inlet")
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Creates the fixed Basic tab controls. Labels are made for all six keys; Parameter check
        /// boxes only for the three numeric keys.
        /// </summary>
        private void InitializeControls()
        {
            List<string> keyList = new List<string> ();
            keyList.Add("Gauge Pressure");
            keyList.Add("Mass Flow Rate");
            keyList.Add("Temperature");
            keyList.Add("Profile Option");
            keyList.Add("Temperature Profile Option");
            keyList.Add("Slipwall");


            UtilityClass utility = new UtilityClass();
            for (int i = 0; i < keyList.Count; i++)
            {
                _idToLabel[keyList[i]] = _dialog.GetLabel(keyList[i]);
                if (keyList[i] == "Profile Option" || keyList[i] == "Slipwall" || keyList[i] == "Temperature Profile Option")
                    continue;
                
                if (keyList[i] == "Gauge Pressure" || keyList[i] == "Temperature" || keyList[i] == "Mass Flow Rate")
                {
                    _idToParaCheckBox[keyList[i]] = utility.GetCheckBox();
                }

            }
            List<string> picklist = new List<string>();
            int initIndex=0;
            // The remaining controls are assigned by position in keyList, so reordering keyList
            // pairs the wrong control with a key. Indices 0 and 1 are Gauge Pressure and Mass Flow
            // Rate, empty text boxes; index 2 is Temperature, preset to "300".
            _idToText[keyList[initIndex]] = _dialog.GetTextBox("", true);
            _idToInputControl[keyList[initIndex]] = _idToText[keyList[initIndex]];

            initIndex++;
            _idToText[keyList[initIndex]] = _dialog.GetTextBox("", true);
            _idToInputControl[keyList[initIndex]] = _idToText[keyList[initIndex]];

            initIndex++;
            _idToText[keyList[initIndex]] = _dialog.GetTextBox("300", true);
            _idToInputControl[keyList[initIndex]] = _idToText[keyList[initIndex]];

            initIndex++;
            picklist.Clear();
            // Indices 3 and 4 are the two profile combos, created with no items; their choices
            // arrive through AddNewProfile.
            _idToCombo[keyList[initIndex]] = _dialog.GetCombo(picklist, 1);
            _idToCombo[keyList[initIndex]].SelectionChanged += profilecombochanged_Changed;
            _idToInputControl[keyList[initIndex]] = _idToCombo[keyList[initIndex]];

            initIndex++;
            picklist.Clear();
            _idToCombo[keyList[initIndex]] = _dialog.GetCombo(picklist, 1);
            _idToCombo[keyList[initIndex]].SelectionChanged += profilecombochanged_Changed;
            _idToInputControl[keyList[initIndex]] = _idToCombo[keyList[initIndex]];

            initIndex++;
            picklist.Clear();
            picklist.Add("No");
            picklist.Add("Yes");
            // Index 5 is Slipwall, a No/Yes combo with no check box and no profile handler.
            _idToCombo[keyList[initIndex]] = _dialog.GetCombo(picklist, 0);
            _idToInputControl[keyList[initIndex]] = _idToCombo[keyList[initIndex]];
            initIndex++;

            
            // In edit mode the zone list is disabled because the zone name is the condition's key
            // and must not change. The three items added here are removed when PopulateZoneList
            // clears the list.
            _zoneList = new ListBox();
            if (_Operation == 2)
                _zoneList.Enabled = false;
            _zoneList.Items.Add("inlet");
            _zoneList.Items.Add("outlet");
            _zoneList.Items.Add("piston");
            
        }

        /// <summary>
        /// Same validation and add as apply_Click, but it closes the dialog once the owner accepts
        /// the new condition.
        /// </summary>
        private void create_Click(object sender, EventArgs args)
        {
            string key="";
            string desc="";
          
            if (_zoneList.SelectedItems.Count == 0)
            {
                MessageBox.Show("Zone not selected");
                return;
            }
            GetSavingString(ref key, ref desc);
            // The owner returns -1 when a condition already exists under this zone name; the
            // dialog then stays open so another zone can be chosen.
            int iret = _dialog.addtoBCList(key, desc);
            if (iret == -1)
            {
                MessageBox.Show("Boundary condition with this name already exists");
                return;
            }
            else
               Close();          

        }

        /// <summary>
        /// Handler for the Create button. A zone must be selected, since GetSavingString reads the
        /// first selected item. On success the dialog stays open, so several conditions can be
        /// created one after another.
        /// </summary>
        private void apply_Click(object sender, EventArgs args)
        {
            string key = "";
            string desc = "";

            if (_zoneList.SelectedItems.Count == 0)
            {
                MessageBox.Show("Zone not selected");
                return;
            }
            GetSavingString(ref key, ref desc);
            int iret = _dialog.addtoBCList(key, desc);
            if (iret == -1)
            {
                MessageBox.Show("Boundary condition with this name already exists");
                return;
            }
        }

        /// <summary>
        /// Handler for the OK button in edit mode. No zone check is made, because RefreshData
        /// leaves the edited zone selected; -1 from the owner means no condition exists under that
        /// name.
        /// </summary>
        private void edit_Click(object sender, EventArgs args)
        {
            string key = "";
            string desc = "";

            GetSavingString(ref key, ref desc);
            int iret = _dialog.editBCList(key, desc);
            if (iret == -1)
            {
                MessageBox.Show("Boundary condition does not exist");
                return;
            }
            else
                Close();
            
        }

        /// <summary>
        /// oName is the first selected zone. oDiscription is appended to, so callers pass an empty
        /// string. Keys are written in a fixed order: Type, the two profile options, the type
        /// properties, each species property followed by its ProfOption, and then the species_
        /// entries.
        /// </summary>
        void GetSavingString(ref string oName, ref string oDiscription)
        {
            oName = _zoneList.SelectedItems[0].Text;
            List<string> keyList = new List<string>();
            keyList.Add("Type");
            keyList.Add("Profile Option");
            keyList.Add("Temperature Profile Option");
            List<string> PrpertystringList = GetPrpertystringList();
            for (int i = 0; i < PrpertystringList.Count; i++)
                keyList.Add(PrpertystringList[i]);

            PrpertystringList.Clear();
            PrpertystringList = GetSpciesPrpertyTtringList();
            for (int i = 0; i < PrpertystringList.Count; i++)
            {
                keyList.Add(PrpertystringList[i]);
                keyList.Add(PrpertystringList[i] + " ProfOption");
            }
            PrpertystringList.Clear();

            PrpertystringList = GetSpciesStringList();
            for (int i = 0; i < PrpertystringList.Count; i++)
            {
                keyList.Add("species_" + PrpertystringList[i]);
            }
            for (int i = 0; i < keyList.Count; i++)
            {
                // Each key becomes "key=value;". Keys with a check box also get
                // "key|Parameter=Checked;" or "UnChecked;". For pressure-inlet this gives
                // "...Gauge Pressure=5;Gauge Pressure|Parameter=UnChecked;Temperature=300;..." in
                // that order.
                oDiscription = oDiscription + keyList[i];
                oDiscription = oDiscription + "=";
                Control pCon = _idToInputControl[keyList[i]];
                // Controls that are neither a text box nor a combo still write "key=;" with an
                // empty value.
                if (pCon is TextBox)
                {
                    TextBox pText = (TextBox)pCon;
                    oDiscription = oDiscription + pText.Text;
                }
                else if (pCon is ComboBox)
                {
                    ComboBox pText = (ComboBox)pCon;
                    oDiscription = oDiscription + pText.Text;
                }

                oDiscription = oDiscription + ";";
                if (_idToParaCheckBox.ContainsKey(keyList[i]))
                {
                    oDiscription = oDiscription + keyList[i] + "|Parameter";
                    oDiscription = oDiscription + "=";
                    if (_idToParaCheckBox[keyList[i]].CheckState == CheckState.Checked)
                        oDiscription = oDiscription + "Checked";
                    else
                        oDiscription = oDiscription + "UnChecked";

                    oDiscription = oDiscription + ";";
                }

            }
        }

        /// <summary>
        /// Loads the owner's selected condition into the controls, reversing GetSavingString. Keys
        /// with no matching input control or check box are ignored, and so is an empty trailing
        /// segment, because it yields fewer than two tokens.
        /// </summary>
        void RefreshData()
        {
            string oName = "";
            string oDiscription = "";
            _dialog.getSelectedBCKey(ref oName, ref oDiscription);
            // With an empty description the dialog is closed and nothing is parsed.
            if (oDiscription == "")
            {
                MessageBox.Show("No item is selected");
                Close();
                return;
            }


            IList<int> temp = new List<int>();
            // The zone list is reduced to the single stored zone and that zone is selected, so
            // GetSavingString and edit_Click work on it unchanged.
            _zoneList.Items.Clear();
            _zoneList.Items.Add(oName);
            temp.Add(_zoneList.Items.IndexOf(oName));
            _zoneList.SelectIndices(temp);

            var teststr = oDiscription;
            string[] temptokens;
            char[] ateqdelimiter;
            char[] atdelimiter;
            foreach (string s in teststr.Split(';'))
            {
                ateqdelimiter = new char[1];
                ateqdelimiter[0] = '=';
                // Only the first '=' separates key and value; for "Temperature=300" this gives
                // ["Temperature", "300"].
                temptokens = s.Split(ateqdelimiter);
                if (temptokens.Length >= 2)
                {
                    if (_idToInputControl.ContainsKey(temptokens[0]))
                    {
                        Control pCon = _idToInputControl[temptokens[0]];
                        if (pCon is TextBox)
                        {
                            TextBox pText = (TextBox)pCon;
                            pText.Text = temptokens[1];
                        }
                        else if (pCon is ComboBox)
                        {
                            ComboBox pCom = (ComboBox)pCon;

                            // Combos are set through ICUtility.setSelectedValue rather than by
                            // assigning Text.
                            ICUtility.setSelectedValue(pCom, temptokens[1]);
                        }
                        
                   }
                    // A "Temperature|Parameter" key has no input control; the part before '|'
                    // names the check box. Any value other than "Checked" leaves it unchecked.
                    if (temptokens[0].Contains("Parameter"))
                    {
                        atdelimiter = new char[1];
                        atdelimiter[0] = '|';
                        string[] temptoks = temptokens[0].Split(atdelimiter);
                        if (_idToParaCheckBox.ContainsKey(temptoks[0]))
                        {
                            if (temptokens[1] == "Checked")
                            {
                                _idToParaCheckBox[temptoks[0]].CheckState = CheckState.Checked;
                            }
                            else
                            {
                                _idToParaCheckBox[temptoks[0]].CheckState = CheckState.Unchecked;
                            }
                        }
                    }
                }
            }
            

        }
       
        /// <summary>
        /// Asks every registered input control that is a ProfileCombotBox to reload its profiles.
        /// It is called after layout changes and after the profile editor closes.
        /// </summary>
        public void AddNewProfile()
        {
            foreach (string keyItem in _idToInputControl.Keys)
            {
                if (_idToInputControl[keyItem] is ProfileCombotBox)
                {
                    ProfileCombotBox pCombo = (ProfileCombotBox)_idToInputControl[keyItem];
                    pCombo.RefreshProfiles();
                }

            }
        }
    }
}
