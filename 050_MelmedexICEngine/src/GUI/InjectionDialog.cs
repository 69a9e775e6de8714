/*
 * Builds a dialog for creating or editing one injection's properties. Every control comes from the
 * owning BCSettingDialog and is kept in dictionaries keyed by the property's display name. The
 * constructor first runs InitializeControls, which creates all controls and the value-to-profile
 * links, and then BuildDialog, whose main panel places the header fields and fills the property
 * panel for the chosen diameter distribution. Changing the distribution rebuilds that panel, and
 * changing a profile combo enables or disables the value it governs. On OK or Create the visible
 * values are flattened into a "Key=Value;" description string handed to the owner, and in edit
 * mode RefreshData parses the same format back into the controls.
 */
using System.Collections.Generic;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.ParameterManager;

namespace Melmedex.ICEngine.GUI
{
    public class InjectionDialog:Melmedex.UI.Toolkit.Dialog
    {
        #region Private Members
        /// <summary>
        /// Base dialog size; BuildDialog also uses it as the main panel's maximum and 75 less in
        /// each direction as its minimum, so 450x770 down to 375x695.
        /// </summary>
        int initWidth=450,initHeight=770;
        /// <summary>
        /// Owning settings dialog: every label, text box, combo and button comes from it, and it
        /// holds the injection list the click handlers write to, so it must be set before BuildUI
        /// runs.
        /// </summary>
        private BCSettingDialog _dialog=null;
        /// <summary>
        /// 1 selects create mode (Create button wired to apply_Click); 2 selects edit mode (OK
        /// button, edit_Click, RefreshData, and with several injections selected Name, positions
        /// and axes are hidden).
        /// </summary>
        int _operation = 0;
        /// <summary>
        /// Stays -1 until the first PopulatePropertyPanel records the panel's base height; each
        /// rebuild restores that value before doubling it for rosin-rammler, so switching back and
        /// forth gives H, 2H, H, 2H rather than compounding to 4H.
        /// </summary>
        int _propertyPanelHeight = -1;
        Melmedex.UI.Toolkit.TableLayoutPanel _mainPanel;
        Melmedex.UI.Toolkit.TableLayoutPanel _propertyPanel = new Melmedex.UI.Toolkit.TableLayoutPanel();
        /// <summary>
        /// All the maps below are keyed by the property display names listed in InitializeControls.
        /// </summary>
        Dictionary<string, Melmedex.UI.Toolkit.Label> _idToLabel = new Dictionary<string, Melmedex.UI.Toolkit.Label>();
        /// <summary>
        /// Parameter checkboxes exist for every property except Name, Material and Evaporating
        /// Species; keys without one are skipped when laying out and when serialising.
        /// </summary>
        Dictionary<string, Melmedex.UI.Toolkit.CheckBox> _idToParaCheckBox = new Dictionary<string, Melmedex.UI.Toolkit.CheckBox>();

        /// <summary>
        /// Holds every input control; _idToCombo and _idToText hold the same objects again, split
        /// by type, for code that needs the concrete type.
        /// </summary>
        Dictionary<string, Melmedex.UI.Toolkit.Control> _idToInputControl = new Dictionary<string, Melmedex.UI.Toolkit.Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, Melmedex.UI.Toolkit.TextBox> _idToText = new Dictionary<string, Melmedex.UI.Toolkit.TextBox>();
        Dictionary<string, Melmedex.UI.Toolkit.Button> _idToButton = new Dictionary<string, Melmedex.UI.Toolkit.Button>();

        /// <summary>
        /// Maps a value property to the key of the profile combo that governs it, e.g. "Cone Angle"
        /// to "Cone Angle Profile"; both the property panel layout and the enable logic iterate it.
        /// </summary>
        Dictionary<string, string> _inControlToProfile = new Dictionary<string, string>();
        Melmedex.UI.Toolkit.ScrollArea hello =new Melmedex.UI.Toolkit.ScrollArea();
        #endregion
        #region Constructors        
        public  InjectionDialog(int Operation,BCSettingDialog dialog)
        {
            // Owner and operation are stored before BuildUI because control creation and layout
            // read both.
            _dialog= dialog;
            _operation = Operation;
            this.Location = new Point(200, 150);
            BuildUI();
        }

        public InjectionDialog():this(1, null)
        {}
        #endregion
        private void BuildUI()
        {
            base.Text = "Injection Properties";
            Size = new Size(initWidth, initHeight);
            // InitializeControls must come first: the layout looks up labels and inputs in the
            // dictionaries it fills and reads the Diameter Distribution combo's text.
            InitializeControls();
            
            BuildDialog();
        }
        void DetermineButtonState()
        {
           
        }
        void BuildDialog()
        {
            _mainPanel = InitializeMainPanel();
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Size(initWidth, initHeight);
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Size(initWidth-75, initHeight-75);
            _mainPanel.MaximumSize = maxSize;

            _mainPanel.MinimumSize = minSize;
            SetControl(_mainPanel);
        }
        private Melmedex.UI.Toolkit.TableLayoutPanel InitializeMainPanel()
        {
            // Header properties sit above the property panel; in edit mode with several injections
            // selected, Name is dropped, leaving Material and Diameter Distribution.
            List<string> firstPropertyOnlyList = new List<string>();
            firstPropertyOnlyList.Add("Name");
            firstPropertyOnlyList.Add("Material");
            firstPropertyOnlyList.Add("Diameter Distribution");
            if (_dialog.isMultipleInjectionSelected() && _operation == 2)
            {
                firstPropertyOnlyList.Remove("Name");

            }

            int ncol5blank = 3;//blank colunms (epading) left n right

            int colwidth5 = 100 / (ncol5blank + 1);
            Melmedex.UI.Toolkit.TableLayoutPanel mainPanel = new Melmedex.UI.Toolkit.TableLayoutPanel();
            // Five columns (5/30/30/30/5 percent) and six rows (4/4/4/4/80/5 percent); the large
            // fifth row is the one sized for the property panel.
            mainPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);
            mainPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
            mainPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
            mainPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
            mainPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);


            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 4);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 4);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 4);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 4);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 80);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);


            int row = 1;
            // Each header property gets first index i + 1 (1 to 3, or 1 to 2 when Name is
            // dropped), with its label at second index 1 and its input at 2.
            for (int i = 0; i < firstPropertyOnlyList.Count; i++)
            {
                mainPanel.Controls.Add(_idToLabel[firstPropertyOnlyList[i]], i + 1, row, 1, 1);

                mainPanel.Controls.Add(_idToInputControl[firstPropertyOnlyList[i]], i + 1, row + 1);

            }
            // The property panel spans all five columns of row 4, with the button panel in the row below it.
            mainPanel.Controls.Add(_propertyPanel, 4, 0, 1, 5);
            mainPanel.Controls.Add(InitializeOkButtonPanel(), 5, 0, 1, 5);
            // Filled after the header controls are placed; RefreshData then runs only in edit
            // mode, writing stored values into controls that are already on the panels.
            PopulatePropertyPanel();
            if (_operation == 2)
            {
                RefreshData();
            }
            return mainPanel;
        }

        private Melmedex.UI.Toolkit.TableLayoutPanel InitializeOkButtonPanel()
        {
            // Two rows (70/30 percent) and five columns (30/5/30/5/30 percent), so the buttons
            // occupy 30% slots separated by 5% gaps.
            Melmedex.UI.Toolkit.TableLayoutPanel okbuttonPanel = new Melmedex.UI.Toolkit.TableLayoutPanel();
            okbuttonPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 70);
            okbuttonPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);

            okbuttonPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
            okbuttonPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);
            okbuttonPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
            okbuttonPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);
            okbuttonPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);

            // The action button is taken from the owner and stored under "Apply" or "Edit"
            // according to the mode; with any other operation value only the Close button is
            // added.
            if (_operation == 1)
            {
                _idToButton["Apply"] = _dialog.GetButton("Create");
                _idToButton["Apply"].Click += apply_Click;
                okbuttonPanel.Controls.Add(_idToButton["Apply"], 0, 0);
            }
            if (_operation == 2)
            {
                _idToButton["Edit"] = _dialog.GetButton("OK");
                _idToButton["Edit"].Click += edit_Click;
                okbuttonPanel.Controls.Add(_idToButton["Edit"], 0, 0);
            }
            _idToButton["Cancel"] = _dialog.GetButton("Close");
            _idToButton["Cancel"].Click += cancel_Click;
            // Close goes at second index 4, the last 30% slot, leaving index 2 empty between it
            // and the action button.
            okbuttonPanel.Controls.Add(_idToButton["Cancel"], 0, 4);
            return okbuttonPanel;
        }


        private void cancel_Click(object sender, EventArgs args)
        {
            
            // Closes without touching the owner's injection list.
            Close();
        }
        /// <summary>
        /// Rebuilds the property panel for the current diameter distribution; it runs once at
        /// startup and again on every distribution change, so controls, rows and columns are cleared first.
        /// </summary>
        private void PopulatePropertyPanel()
        {
            // For a distribution text other than the two known ones the list is empty and the
            // method returns before clearing anything, so the previous layout stays in place.
            List<string> properties = GetPrpertystringList();
            if (properties.Count <= 0)
                return;
            #region remove profile from panel
            // Profile combos are not placed as properties of their own; each one is placed beside
            // the value it controls.
            properties.Remove("Velocity Profile");
            properties.Remove("Cone Angle Profile");
            properties.Remove("Mass Flow Profile");

            #endregion
            
            // Rows are added for k from 0 to 20, giving 21 rows of 10 percent; rosin-rammler
            // places 22 − 3 = 19 properties at first indexes 1 to 19 and uniform places 15, so
            // every mode fits.
            int ncol5blank = 20;//blank 

            int colwidth5 = 100 / ncol5blank;

            _propertyPanel.Controls.Clear();
            _propertyPanel.Rows.Clear();
            _propertyPanel.Columns.Clear();
            if (_propertyPanelHeight < 0)
                _propertyPanelHeight = _propertyPanel.Height;
            _propertyPanel.Height = _propertyPanelHeight;

            // uniform keeps the base height; rosin-rammler doubles it; any other text also leaves
            // the base height.
            if (_idToCombo["Diameter Distribution"].Text == "uniform")
            { }
            else if (_idToCombo["Diameter Distribution"].Text == "rosin-rammler")
            {
                _propertyPanel.Height *= 2;
            }

            // Six columns of 5/30/30/5/25/5 percent.
            _propertyPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);
            _propertyPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
            _propertyPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
            _propertyPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);
            _propertyPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 25);
            _propertyPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);

            for (int k = 0; k <= ncol5blank; k++)
            {
                _propertyPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 10);
            }

            int row = 1;
            for (int i = 0; i < properties.Count; i++)
            {

                // Each property uses its own row index i + 1, with the label in column 1, the
                // input in column 2, the parameter checkbox in column 3 and any profile combo in column 4.
                _propertyPanel.Controls.Add(_idToLabel[properties[i]],
                                        i + 1,
                                        row);

                _propertyPanel.Controls.Add(_idToInputControl[properties[i]],
                                        i + 1,
                                        row + 1);
                // Evaporating Species has no checkbox, so its third slot stays empty.
                if (_idToParaCheckBox.ContainsKey(properties[i]))
                {
                    _propertyPanel.Controls.Add(_idToParaCheckBox[properties[i]],
                                      i + 1,
                                     row + 2);
                }
                // Only Velocity Magnitude, Cone Angle and Total Flow Rate have a profile; the
                // combo is found in _idToInputControl through the profile key and placed in the
                // slot after the checkbox.
                if (_inControlToProfile.ContainsKey(properties[i]))
                {
                    string profileControl = _inControlToProfile[properties[i]];
                    _propertyPanel.Controls.Add(_idToInputControl[profileControl],
                                     i + 1,
                                     row + 3);
                }

            }
            
            // Rebuilding re-adds the same control objects, so their enabled state is re-applied
            // from the profile combos here.
            DisableProfileRelatedControls();
        }

        /// <summary>
        /// Returns the property names for the current Diameter Distribution text: uniform gives 18
        /// names with a single Diameter, rosin-rammler 22 with Min, Max, Mean Diameter, Spread
        /// Param and Number of Diameter instead, and any other text gives none. Profile names are
        /// included, so GetDescriptionString serialises them while PopulatePropertyPanel strips
        /// them out.
        /// </summary>
        private List<string> GetPrpertystringList()
        {
            List<string> list = new List<string>();
            if (_idToCombo["Diameter Distribution"].Text == "uniform")
            {
                list.Add("X-Position");
                list.Add("Y-Position");
                list.Add("Z-Position");

                list.Add("X-Axis");
                list.Add("Y-Axis");
                list.Add("Z-Axis");

                list.Add("Diameter");
                list.Add("Evaporating Species");
                list.Add("Temperature");
                list.Add("Start CA");
                list.Add("End CA");

                list.Add("Cone Angle Profile");
                list.Add("Cone Angle");
                list.Add("Cone Radius");

                list.Add("Mass Flow Profile");
                list.Add("Total Flow Rate");

                list.Add("Velocity Profile");
                list.Add("Velocity Magnitude");
            }
            else if (_idToCombo["Diameter Distribution"].Text == "rosin-rammler")
            {
                list.Add("X-Position");
                list.Add("Y-Position");
                list.Add("Z-Position");

                list.Add("X-Axis");
                list.Add("Y-Axis");
                list.Add("Z-Axis");

                list.Add("Evaporating Species");
                list.Add("Temperature");
                list.Add("Start CA");
                list.Add("End CA");

                list.Add("Cone Angle Profile");
                list.Add("Cone Angle");
                list.Add("Cone Radius");

                list.Add("Mass Flow Profile");
                list.Add("Total Flow Rate");

                list.Add("Velocity Profile");
                list.Add("Velocity Magnitude");

                list.Add("Min Diameter");
                list.Add("Max Diameter");
                list.Add("Mean Diameter");
                list.Add("Spread Param");
                list.Add("Number of Diameter");
            }

            // In edit mode with several injections selected, the six position and axis entries are
            // removed, e.g. uniform shrinks from 18 names to 12.
            if (_dialog.isMultipleInjectionSelected() && _operation == 2)
            {
                list.Remove("X-Position");
                list.Remove("Y-Position");
                list.Remove("Z-Position");

                list.Remove("X-Axis");
                list.Remove("Y-Axis");
                list.Remove("Z-Axis");


            }

            return list;
        }
        

        private void InitializeControls()
        {
            #region label
            // The order of this list is binding: the blocks below walk it with iindex and create
            // the control for the name at each position, so adding or reordering a name means
            // moving its block too.
            List<string> allPropeties = new List<string>();
            allPropeties.Add("Name");
            allPropeties.Add("Material");
            allPropeties.Add("Diameter Distribution");
            allPropeties.Add("X-Position");
            allPropeties.Add("Y-Position");
            allPropeties.Add("Z-Position");

            allPropeties.Add("X-Axis");
            allPropeties.Add("Y-Axis");
            allPropeties.Add("Z-Axis");

            allPropeties.Add("Evaporating Species");
            allPropeties.Add("Diameter");
            allPropeties.Add("Temperature");
            allPropeties.Add("Start CA");
            allPropeties.Add("End CA");

            allPropeties.Add("Velocity Profile");
            allPropeties.Add("Velocity Magnitude");

            allPropeties.Add("Cone Angle Profile");
            allPropeties.Add("Cone Angle");
            allPropeties.Add("Cone Radius");

            allPropeties.Add("Mass Flow Profile");
            allPropeties.Add("Total Flow Rate");

            allPropeties.Add("Min Diameter");
            allPropeties.Add("Max Diameter");
            allPropeties.Add("Mean Diameter");
            allPropeties.Add("Spread Param");
            allPropeties.Add("Number of Diameter");

            #endregion

            #region realtionship between control
            // Only these three value properties are tied to a profile combo;
            // DisableProfileRelatedControls and the property panel layout both iterate this map.
            _inControlToProfile.Clear();
            //veclocity
            _inControlToProfile["Velocity Magnitude"] = "Velocity Profile";

            //conangle
            _inControlToProfile["Cone Angle"] = "Cone Angle Profile";

            //mass flow
            _inControlToProfile["Total Flow Rate"] = "Mass Flow Profile";
            #endregion


            #region texts
            UtilityClass utilityClass = new UtilityClass();
            for (int i = 0; i < allPropeties.Count; i++)
            {
                // Every property gets a label from the owner; the parameter checkbox goes to all
                // but Name, Material and Evaporating Species, so Diameter Distribution and the
                // three profile combos get one as well.
                _idToLabel[allPropeties[i]] = _dialog.GetLabel(allPropeties[i]);
                if (allPropeties[i] != "Name" &&
                    allPropeties[i] != "Material" &&
                    allPropeties[i] != "Material" &&
                    allPropeties[i] != "Evaporating Species")
                {
                    
                    _idToParaCheckBox[allPropeties[i]] = utilityClass.GetCheckBox();
                    
                }
            }

            List<string> stringlist = new List<string>();
            int iindex = 0;

            // Index 0, Name: defaults to "Injection-" followed by the owner's current injection
            // count.
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("Injection-" + _dialog.getInjectionCount(), false);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            stringlist.Clear();
            stringlist = GetMaterialStringList();
            // Index 1, Material: combo built from the fixed list in GetMaterialStringList.
            _idToCombo[allPropeties[iindex]] = _dialog.GetCombo(stringlist, 0);
            _idToInputControl[allPropeties[iindex]] = _idToCombo[allPropeties[iindex]];

            iindex++;
            stringlist.Clear();
            stringlist.Add("uniform");
            stringlist.Add("rosin-rammler");
            _idToCombo[allPropeties[iindex]] = _dialog.GetCombo(stringlist, 0);
            _idToInputControl[allPropeties[iindex]] = _idToCombo[allPropeties[iindex]];
            // Index 2: the distribution combo offers exactly the two texts that
            // GetPrpertystringList and PopulatePropertyPanel compare against, and changing it
            // rebuilds the property panel.
            _idToCombo[allPropeties[iindex]].SelectionChanged += diadistribution_Changed;

            iindex++;
            // Indexes 3 to 8: the three positions and three axes, each starting at "0".
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            stringlist.Clear();
            stringlist = _dialog.GetSpeciesList();
            // Index 9, Evaporating Species: combo built from the species list the owner supplies.
            _idToCombo[allPropeties[iindex]] = _dialog.GetCombo(stringlist, 0);
            _idToInputControl[allPropeties[iindex]] = _idToCombo[allPropeties[iindex]];


            iindex++;
            // Indexes 10 to 13: Diameter, Temperature, Start CA and End CA with their default
            // texts.
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0.000302", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("366.7", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("600", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("640", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            stringlist.Clear();
            // Index 14, Velocity Profile: created from an empty list and refreshed later by
            // AddNewProfile if it is a ProfileCombotBox; like the other two profile combos, a
            // change re-evaluates enabled controls or opens the profile editor.
            _idToCombo[allPropeties[iindex]] = _dialog.GetCombo(stringlist, 1);
            _idToCombo[allPropeties[iindex]].SelectionChanged += profilecombochanged_Changed;
            _idToInputControl[allPropeties[iindex]] = _idToCombo[allPropeties[iindex]];

            iindex++;
            // Index 15, Velocity Magnitude, governed by the Velocity Profile combo.
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("5", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            stringlist.Clear();
            // Index 16, Cone Angle Profile, handled like the velocity profile combo.
            _idToCombo[allPropeties[iindex]] = _dialog.GetCombo(stringlist, 1);
            _idToCombo[allPropeties[iindex]].SelectionChanged += profilecombochanged_Changed;
            _idToInputControl[allPropeties[iindex]] = _idToCombo[allPropeties[iindex]];

            iindex++;
            // Indexes 17 and 18: Cone Angle, governed by its profile combo, and Cone Radius, which
            // has none.
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("9", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("0.0001507558", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            stringlist.Clear();
            // Index 19, Mass Flow Profile, handled like the other profile combos.
            _idToCombo[allPropeties[iindex]] = _dialog.GetCombo(stringlist, 1);
            _idToCombo[allPropeties[iindex]].SelectionChanged += profilecombochanged_Changed;
            _idToInputControl[allPropeties[iindex]] = _idToCombo[allPropeties[iindex]];

            iindex++;
            // Index 20, Total Flow Rate, governed by the Mass Flow Profile combo.
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("1.3333e-05", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            // Indexes 21 to 25: the five rosin-rammler fields, always created but placed on the
            // panel only when that distribution is chosen.
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("7.2e-07", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("1.944e-05", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("1.073e-05", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("3.45", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];

            iindex++;
            _idToText[allPropeties[iindex]] = _dialog.GetTextBox("14", true);
            _idToInputControl[allPropeties[iindex]] = _idToText[allPropeties[iindex]];


            // Runs after every control exists, so each ProfileCombotBox among the inputs is
            // refreshed once before layout.
            AddNewProfile();
            #endregion



        }
        private void diadistribution_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // Lays out again from the new distribution text; values typed into fields that become
            // hidden stay in their controls because the controls themselves are reused.
            PopulatePropertyPanel();
        }
        private void profilecombochanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // sender is one of the three profile combos wired in InitializeControls.
            Melmedex.UI.Toolkit.ComboBox cb = (ComboBox)sender;
            // Any choice other than "PROFILE EDITOR" re-evaluates which values are editable.
            if (cb.Text != "PROFILE EDITOR")
            {
                DisableProfileRelatedControls();
            }
            if (cb.Text == "PROFILE EDITOR")
            {
                // The "PROFILE EDITOR" entry opens ViewProfPlot; once it closes, every profile
                // combo is refreshed so profiles made there can be picked, but enabled states are
                // not re-evaluated on this path.
                Melviren.SceneGraph.View.SceneGraphView sgView = new Melviren.SceneGraph.View.SceneGraphView("GraphicsDispaly");
                using (ViewProfPlot viewProfile = new ViewProfPlot(sgView,_dialog, 0))
                {
                    viewProfile.ShowDialog();
                    AddNewProfile();
                }
            }            

        }
        public void AddNewProfile()
        {
            // Scans all inputs and calls RefreshProfiles on each ProfileCombotBox; other control
            // types are passed over.
            foreach(string name in _idToInputControl.Keys)
            {
                if (_idToInputControl[name] is ProfileCombotBox)
                {
                    ProfileCombotBox pcb = (ProfileCombotBox)_idToInputControl[name];
                    pcb.RefreshProfiles();
                }
            }
        }
        private void DisableProfileRelatedControls()
        {
            // A value control and its checkbox are enabled only while its profile combo reads
            // exactly "Constant"; any other text, including an empty one, disables both. Each key
            // here has a checkbox, which InitializeControls provides.
            foreach (string str in _inControlToProfile.Keys)
            {
                string profileStr = _inControlToProfile[str];
                Melmedex.UI.Toolkit.ComboBox cb = (ComboBox)_idToInputControl[profileStr];
                if (cb.Text == "Constant")
                {
                    _idToInputControl[str].Enabled = true;
                    _idToParaCheckBox[str].Enabled = true;
                }
                else
                {
                    _idToInputControl[str].Enabled = false;
                    _idToParaCheckBox[str].Enabled = false;
                }
            }
        }
        private void edit_Click(object sender, EventArgs args)
        {
            string name="";
            string desc="";
            // The name is checked with ICUtility.checkName first; on failure, or when
            // editInjectionList returns -1 (reported as a duplicate name), the dialog stays open
            // with its inputs intact.
            name = _idToText["Name"].Text;
            if (!ICUtility.checkName(name))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            GetDescriptionString(ref desc);
            int ret = _dialog.editInjectionList(name, desc);
            if (ret == -1)
            {
                MessageBox.Show("Injection with this name already exist");
                return;
            }
            // Only a successful edit closes the dialog.
            Close();
        }
        private void create_Click(object sender, EventArgs args)
        {
            string name = _idToText["Name"].Text;
            if (!ICUtility.checkName(name))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            string desc="";
            GetDescriptionString(ref desc);
            int ret=_dialog.addInjectionList(name, desc);
            if (ret == -1)
            {
                MessageBox.Show("Injection with this name already exist");
                return;
            }
            Close();
        }
        private void apply_Click(object sender, EventArgs args)
        {
            // Create mode: adds the injection but keeps the dialog open; a rejected name or a -1
            // from addInjectionList leaves every field as typed.
            string name = _idToText["Name"].Text;
            if (!ICUtility.checkName(name))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            string desc = "";
            GetDescriptionString(ref desc);
            int ret = _dialog.addInjectionList(name, desc);
            if (ret == -1)
            {
                MessageBox.Show("Injection with this name already exist");
                return;
            }
            // After a successful add, Name is reset to a default built from the owner's current
            // count, while the other fields keep their values for the next Create.
            _idToText["Name"].Text = "Injection-" + _dialog.getInjectionCount();
        }
        private void GetDescriptionString(ref string oDescription)
        {

            // Serialises Material, Diameter Distribution and each name from GetPrpertystringList
            // as "Key=Value;" entries, each followed by "Key|Parameter=Checked;" or "=UnChecked;"
            // when the key has a checkbox. With uniform and diesel-liquid it starts
            // "Material=diesel-liquid;Diameter Distribution=uniform;Diameter
            // Distribution|Parameter=UnChecked;X-Position=0;...". Name is not included, because
            // callers pass it separately.
            List<string> list = new List<string>();
            list.Add("Material");
            list.Add("Diameter Distribution");
            List<string> properties = GetPrpertystringList();
            for (int i = 0; i < properties.Count; i++)
            {
                list.Add(properties[i]);
            }
            // Values are appended as typed with no escaping, so RefreshData's split on ';' and '='
            // relies on values containing neither character.
            oDescription = "";
            for (int i = 0; i < list.Count; i++)
            {
                oDescription += list[i];
                oDescription += "=";
                Melmedex.UI.Toolkit.Control cntl = _idToInputControl[list[i]];
                // Only text boxes and combo boxes contribute a value; any other control type
                // leaves nothing between '=' and ';'.
                if (cntl is Melmedex.UI.Toolkit.TextBox)
                {
                    Melmedex.UI.Toolkit.TextBox cb = (Melmedex.UI.Toolkit.TextBox)cntl;
                    oDescription += cb.Text;
                }
                else if (cntl is Melmedex.UI.Toolkit.ComboBox)
                {
                    Melmedex.UI.Toolkit.ComboBox cb = (ComboBox)cntl;
                    oDescription += cb.Text; ;
                }
                oDescription += ";";

                if (_idToParaCheckBox.ContainsKey(list[i]))
                {
                    oDescription += list[i] + "|Parameter";
                    oDescription += "=";
                    if (_idToParaCheckBox[list[i]].CheckState == Melmedex.UI.Toolkit.CheckState.Checked)
                    {
                        oDescription += "Checked";
                    }
                    else
                    {
                        oDescription += "UnChecked";
                    }
                    oDescription += ";";
                }
            }


        }
        private void RefreshData()
        {
            // Reverses GetDescriptionString for the injection selected in the owner; an empty
            // description returns before even Name is set, leaving the defaults.
            string name = "";
            string desc = "";

            _dialog.getSelectedInjectionKey(ref name, ref desc);

            if (desc == "")
                return;
            _idToText["Name"].Text = name;


            string data = desc;

            char[] delimiter1 = new char[] { ';' };
            string[] controls = data.Split(delimiter1);

            // The trailing ';' yields an empty last piece, which the length check below skips.
            foreach (string str in controls)
            {
                char[] delimiter2 = new char[] { '=' };
                string[] properties = str.Split(delimiter2);
                if (properties.Length >= 2)
                {
                    // Plain keys set the matching text box, or select the combo value through
                    // ICUtility.setSelectedValue; keys no input uses, such as
                    // "X-Position|Parameter", reach only the checkbox branch.
                    if (_idToInputControl.ContainsKey(properties[0]))
                    {
                        Melmedex.UI.Toolkit.Control cntrl = _idToInputControl[properties[0]];
                        if (cntrl is TextBox)
                        {
                            Melmedex.UI.Toolkit.TextBox tb = (TextBox)cntrl;
                            tb.Text = properties[1];
                        }
                        else if (cntrl is ComboBox)
                        {
                            Melmedex.UI.Toolkit.ComboBox cb = (ComboBox)cntrl;
                            ICUtility.setSelectedValue(cb, properties[1]);
                        }
                    }
                    // A "Key|Parameter" entry restores Key's checkbox; only the exact text
                    // "Checked" checks it, and anything else unchecks it.
                    if (properties[0].Contains("Parameter"))
                    {
                        string[] paras = properties[0].Split('|');
                        if (_idToParaCheckBox.ContainsKey(paras[0]))
                        {
                            if (properties[1] == "Checked")
                            {
                                _idToParaCheckBox[paras[0]].CheckState = Melmedex.UI.Toolkit.CheckState.Checked;
                            }
                            else
                            {
                                _idToParaCheckBox[paras[0]].CheckState = Melmedex.UI.Toolkit.CheckState.Unchecked;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixed choices for the Material combo.
        /// </summary>
        private List<string> GetMaterialStringList()
        {
            List<string> strList = new List<string>();
            strList.Add("diesel-liquid");
            strList.Add("n-heptane-liquid");
            strList.Add("n-octane-liquid");
            return strList;
        }
    }
}
