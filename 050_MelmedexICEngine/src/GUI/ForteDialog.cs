/*
 * Builds a property-entry dialog for an ICEDialogForte parent, in create mode (operation 1) or
 * edit mode (operation 2), for one of four property groups picked by the variable argument. A
 * label and an input control are made once per property. A grid panel then lays out the subset
 * that GetPropertyList returns; for the boundary-condition group that subset depends on three
 * combo boxes and is rebuilt on each selection change. In edit mode, values are parsed from the
 * parent's "name=value;" description into the controls. On Create or OK, the controls are
 * serialized back into that format and passed to the parent's add or edit methods. ICEComboBox,
 * also here, pairs a stored value with each display string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.ICEngine.GUI
{
    public class ForteDialog : Dialog
    {
        int initWidth = 450;
        int initHeight = 470;

        /// <summary>
        /// Parent that supplies the selected entry in edit mode and receives added or edited
        /// entries.
        /// </summary>
        ICEDialogForte _dialog;
        /// <summary>
        /// 1 shows a Create button, and 2 shows an OK button and prefills values; any other value
        /// leaves only the Close button.
        /// </summary>
        int _operation;
        /// <summary>
        /// 1 injection, 2 spark, 3 init, 4 boundary condition; the click handlers and RefreshData
        /// compare it with KeyGridSelectionEnum values.
        /// </summary>
        int _variable;
        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        /// <summary>
        /// Property name to its input widget, a text box or, for the boundary-condition group, a
        /// combo. The layout, serialization and refresh steps all look controls up here.
        /// </summary>
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();

        Dictionary<string, string> _inControlToProfile = new Dictionary<string, string>();
        List<string> _profileNames = new List<string>();


        UtilityClass _utility;
        List<string> _properties;
        TableLayoutPanel _mainPanel;
        TableLayoutPanel _propertyPanel = new TableLayoutPanel();
        ScrollArea hello = new ScrollArea();

        Dictionary<string, CheckBox> _idToParaCheckBox = new Dictionary<string, CheckBox>();

        public ForteDialog(int Operation, int variable, ICEDialogForte dialog)
        {
            this._dialog = dialog;
            this._operation = Operation;
            this._variable =variable;
            this.Location = new Point(200, 150);

            this._properties = new List<string>();
            this._utility = new UtilityClass();

            // Any other value leaves _properties empty, so no labels or inputs are built and the
            // grid stays blank.
            if (this._variable == 1)
            {
                this._properties = ForteSetup.InjectionProperties();

            }
            else if (this._variable == 2)
            {
                this._properties = ForteSetup.SparkProperties();
            }
            else if (this._variable == 3)
            {
                this._properties = ForteSetup.InitProperties();
            }
            else if (this._variable == 4)
            {
                this._properties = ForteSetup.BCProperties();
            }
            this.BuildUI();
        }

        private void BuildUI()
        {
            this.Text = "Properties";
            this.Size = new Size(this.initWidth, this.initHeight);

            // Controls must exist before BuildDialog, because PopulatePropertyPanel and
            // RefreshData look them up by property name.
            this.InitializeControls();

            BuildDialog();
        }

        private void DetermineButtonState()
        {

        }

        private void BuildDialog()
        {
            this._mainPanel = this.InitializeMainPanel();

            Size maxSize = new Size();
            Size minSize = new Size();
            maxSize.Height = this.initHeight;
            maxSize.Width = this.initWidth;
            minSize.Height = this.initHeight - 75;
            minSize.Width = this.initWidth - 75;
            // The main panel is limited to between 375 x 395 and 450 x 470, that is, the initial
            // size minus 75 in each direction.
            this._mainPanel.MaximumSize = maxSize;
            this._mainPanel.MinimumSize = minSize;

            this.SetControl(this._mainPanel);
        }

        private TableLayoutPanel InitializeMainPanel()
        {
            int lsectionColoums = 3;
            int lColumnWidth = 100 / (lsectionColoums + 1);

            TableLayoutPanel mainPanel = new TableLayoutPanel();

            // Columns 5/90/5 and rows 5/80/15: the property grid goes in the 80-unit row 1 of the
            // middle column, and the button panel in the 15-unit row 2 below it.
            mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 5);
            mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 90);
            mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 5);

            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 5);

            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 80);
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 15);


            mainPanel.Controls.Add(this._propertyPanel, 1, 1);
            mainPanel.Controls.Add(this.InitializeOkButtonPanel(), 2, 1);

            // Fills the grid from GetPropertyList; in edit mode RefreshData then copies the stored
            // entry's values into the controls.
            this.PopulatePropertyPanel();

            if (_operation == 2)
            {
                this.RefreshData();
            }

            return mainPanel;
        }

        private TableLayoutPanel InitializeOkButtonPanel()
        {
            TableLayoutPanel childPanel = new TableLayoutPanel();
            // Rows 70/30 and columns 30/5/30/5/30: the action button sits at row 0, column 0, and
            // Close at row 0, column 4, the two outer 30-unit columns.
            childPanel.Rows.Add(TableLayoutSizeType.Absolute, 70);
            childPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            childPanel.Columns.Add(TableLayoutSizeType.Absolute, 30);
            childPanel.Columns.Add(TableLayoutSizeType.Absolute, 5);
            
            childPanel.Columns.Add(TableLayoutSizeType.Absolute, 30);
            childPanel.Columns.Add(TableLayoutSizeType.Absolute, 5);
            childPanel.Columns.Add(TableLayoutSizeType.Absolute, 30);
            


            // At most one action button is added: keyed "Apply" with caption Create in create
            // mode, and keyed "Edit" with caption OK in edit mode, each wired to its own handler.
            if (_operation == 1)
            {
                this._idToButton["Apply"] = this._utility.GetButton("Create");
                this._idToButton["Apply"].Click += new EventDelegate(this.apply_Click);
                childPanel.Controls.Add(this._idToButton["Apply"], 0, 0);
            }

            if (_operation == 2)
            {
                this._idToButton["Edit"] = this._utility.GetButton("OK");
                this._idToButton["Edit"].Click += new EventDelegate(this.edit_Click);
                childPanel.Controls.Add(this._idToButton["Edit"], 0, 0);
            }

            this._idToButton["Cancel"] = this._utility.GetButton("Close");
            this._idToButton["Cancel"].Click += new EventDelegate(this.cancel_Click);
            childPanel.Controls.Add(this._idToButton["Cancel"], 0, 4);

            return childPanel;
        }

        private void cancel_Click(Object sender, EventArgs args)
        {
            this.Close();
        }

        /// <summary>
        /// Called again on every combo change, so it clears controls, rows and columns before
        /// rebuilding the grid.
        /// </summary>
        private void PopulatePropertyPanel()
        {
            // For the boundary-condition group the list depends on the current combo values, so it
            // is recomputed on every rebuild.
            List<string> lPropertyList = this.GetPropertyList();

            this._propertyPanel.Columns.Clear();
            this._propertyPanel.Controls.Clear();
            this._propertyPanel.Rows.Clear();
            int lRows = 12;
            int lRowHeight = 100 / lRows;
            this._propertyPanel.Columns.Add(TableLayoutSizeType.Absolute, 5);
            this._propertyPanel.Columns.Add(TableLayoutSizeType.Absolute, 35);
            this._propertyPanel.Columns.Add(TableLayoutSizeType.Absolute, 35);
            this._propertyPanel.Columns.Add(TableLayoutSizeType.Absolute, 5);
            this._propertyPanel.Columns.Add(TableLayoutSizeType.Absolute, 20);
            // The loop runs lRows + 1 times, giving 13 rows of 10 units. Row 0 stays empty and
            // properties fill rows 1 onward.
            for (int index = 0; index <= lRows; index++)
            {
                this._propertyPanel.Rows.Add(TableLayoutSizeType.Absolute, 10);
            }
            int placeVariable = 1;
            for (int index = 0; index < lPropertyList.Count; index++)
            {
                // Controls.Add takes the row, then the column: each property goes in its own
                // row index + 1, label beside input; column 1 skips the 5-wide margin column.
                this._propertyPanel.Controls.Add(this._idToLabel[lPropertyList[index]], index + 1, placeVariable);
                // Every listed property needs both a label and an input control under the same
                // key, or the dictionary indexer throws KeyNotFoundException.
                this._propertyPanel.Controls.Add(_idToInputControl[lPropertyList[index]], index + 1, placeVariable + 1);
            }
        }

        /// <summary>
        /// Groups 1 to 3 return their full list. For boundary conditions the result follows the
        /// stored combo values. Example: inlet with velocity gives bc_type, inlet_type,
        /// inlet_velocity; outlet with velocity gives only bc_type, outlet_type.
        /// </summary>
        private List<string> GetPropertyList()
        {
            if (this._variable != 4)
            {
                return this._properties;
            }
            List<string> lList = new List<string>();
            lList.Add("bc_type");
            // The dictionary's static type is ICEComboBox, so Text returns the stored lowercase
            // value ("wall", "inlet", "outlet"), not the capitalized display text.
            if (this._idToCombo["bc_type"].Text == "wall")
            {
                lList.Add("bc_temperature");
            }
            else if (this._idToCombo["bc_type"].Text == "inlet")
            {
                lList.Add("inlet_type");
                if (this._idToCombo["inlet_type"].Text == "pressure")
                {
                    lList.Add("inlet_pressure");
                }
                else
                {
                    lList.Add("inlet_velocity");
                }
            }
            else if (this._idToCombo["bc_type"].Text == "outlet")
            {
                lList.Add("outlet_type");
                if (this._idToCombo["outlet_type"].Text == "pressure")
                {
                    lList.Add("outlet_pressure");
                }
            } 

            return lList;
        }

        private void InitializeControls()
        {
            UtilityClass utility = new UtilityClass();
            
            for(int index = 0; index < this._properties.Count; index++ )
            {
                this._idToLabel[this._properties[index]] = utility.GetLabelForte(this._properties[index]);
                
                // A property whose input kind is neither "numericText" nor "text" gets a label but
                // no input control from this loop.
                if (ForteSetup.GetInputControl(this._properties[index]) == "numericText")
                {
                    this._idToInputControl[this._properties[index]] = utility.GetTextBox(this._properties[index], true);
                    // Text boxes are also kept in _idToText, where the click handlers read the
                    // "name" box.
                    this._idToText[this._properties[index]] = (TextBox)this._idToInputControl[this._properties[index]];
                }
                else if (ForteSetup.GetInputControl(this._properties[index]) == "text")
                {
                    this._idToInputControl[this._properties[index]] = utility.GetTextBox(this._properties[index], false);
                    this._idToText[this._properties[index]] = (TextBox)this._idToInputControl[this._properties[index]];
                }
            }

            // The combos are assigned after the loop, so for these three keys they replace any
            // text box stored above in _idToInputControl.
            if (this._variable == 4)
            {
                List<string> lComboList, lComboListDisplay;
                lComboList = new List<string>(new string[] { "wall", "inlet", "outlet" });
                lComboListDisplay = new List<string>(new string[] { "Wall", "Inlet", "Outlet" });
                this._idToCombo["bc_type"] = utility.GetCombo(lComboList, lComboListDisplay, 0);
                this._idToInputControl["bc_type"] = this._idToCombo["bc_type"];
                // Each selection change on any of the three combos rebuilds the whole property
                // grid through combo_Changed.
                this._idToCombo["bc_type"].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(this.combo_Changed);

                lComboList.Clear();
                lComboListDisplay.Clear();
                // inlet_type and outlet_type are both built from these same pressure/velocity
                // lists.
                lComboList = new List<string>(new string[] { "pressure", "velocity" });
                lComboListDisplay = new List<string>(new string[] { "Pressure", "Velocity" });

                this._idToCombo["inlet_type"] = utility.GetCombo(lComboList, lComboListDisplay, 0);
                this._idToInputControl["inlet_type"] = this._idToCombo["inlet_type"];
                this._idToCombo["inlet_type"].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(this.combo_Changed);

                this._idToCombo["outlet_type"] = utility.GetCombo(lComboList, lComboListDisplay, 0);
                this._idToInputControl["outlet_type"] = this._idToCombo["outlet_type"];
                this._idToCombo["outlet_type"].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(this.combo_Changed);
            }
        }

        private void combo_Changed(Object sender, ComboBoxSelectionChangedEventArgs args)
        {
            this.PopulatePropertyPanel();
        } 

        private void edit_Click(Object sender, EventArgs args)
        {
            string lNewObjectName = "";
            string lOldObjectName = "";
            // Injection and spark edits take the new name from the name box; other kinds get the
            // name from the dialog's selected init key.
            if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_INJECTOR || this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_SHM)
            {
                lNewObjectName = this._idToText["name"].Text;
            }
            else
            {
                this._dialog.getSelectedInitKey(ref lNewObjectName, ref lOldObjectName);
            }
            // An invalid name shows a message and returns, so the dialog stays open for
            // correction.
            if (!ICUtility.checkName(lNewObjectName))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            string lString = "";
            // Serializes every property in _properties, not only the ones currently shown in the
            // grid.
            GetDescriptionString(ref lString);
            // Stays 0 unless the spark edit runs; a -1 from that call shows the duplicate-name
            // message and keeps the dialog open.
            int returnType=0;
            if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_INJECTOR)
            {
                this._dialog.editInjectionList(lNewObjectName, lString);
            }
            else if(this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_SHM)
            {
                returnType = this._dialog.editSparkList(lNewObjectName, lString);
            }
            else if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_INIT)
            {
                this._dialog.editInitList(lNewObjectName, lString);
            }

            if (returnType == -1)
            {
                MessageBox.Show("Spark with this name already exist");
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Create mode reads the "name" text box, so the group's properties must include name. Only
        /// the injection and spark groups are passed to the parent's add methods, and a -1 result
        /// means the name is taken and keeps the dialog open.
        /// </summary>
        private void apply_Click(Object sender, EventArgs args)
        {
            string lObjectName = this._idToText["name"].Text;
            if (!ICUtility.checkName(lObjectName))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            string lString = "";
            GetDescriptionString(ref lString);
            int returnType=0;
            if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_INJECTOR)
            {
                returnType = this._dialog.addInjectionList(lObjectName, lString);
            }
            else if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_SHM)
            {
                returnType = this._dialog.addSparkList(lObjectName, lString);
            }
            if (returnType == -1)
            {
                MessageBox.Show("Spark with this name already exist");
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Builds "prop=value;" for each entry of _properties in order; for example, name "inj1"
        /// and mass "0.5" give "name=inj1;mass=0.5;". Each entry needs an input control, or the
        /// lookup throws KeyNotFoundException. RefreshData splits on ';' and '=', so values are
        /// expected not to contain either character.
        /// </summary>
        private void GetDescriptionString(ref string oDescription)
        {
            List<string> lActualProperties = this._properties;
            oDescription = "";
            for (int index = 0; index < lActualProperties.Count; index++)
            {
                oDescription = oDescription + lActualProperties[index];
                oDescription = oDescription + "=";
                Control pControl = _idToInputControl[lActualProperties[index]];
                if (pControl is TextBox)
                {
                    TextBox lControl = (TextBox)pControl;
                    oDescription = oDescription + lControl.Text;
                }
                else if (pControl is ComboBox)
                {
                    // The cast to ComboBox reads the base Text property, because ICEComboBox hides
                    // Text rather than overriding it.
                    ComboBox lControl = (ComboBox)pControl;
                    oDescription = oDescription + lControl.Text;
                }
                oDescription = oDescription + ";";
            }
        }

        /// <summary>
        /// Edit mode asks the parent for the selected entry of this group and loads its description
        /// into the controls; an empty description leaves the controls unchanged.
        /// </summary>
        private void RefreshData()
        {
            string lObjectName="";
            string lDescription="";
            if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_INJECTOR)
            {
                this._dialog.getSelectedInjectionKey(ref lObjectName, ref lDescription);
            }
            else if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_SHM)
            {
                this._dialog.getSelectedSparkKey(ref lObjectName, ref lDescription);
            }
            else if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_INIT)
            {
                this._dialog.getSelectedInitKey(ref lObjectName, ref lDescription);
            }
            else if (this._variable == (int)KeyGridSelectionEnum.BUILD_PROFILE_BC)
            {
                this._dialog.getSelectedBCKey(ref lObjectName, ref lDescription);
            }
            if (lDescription == "")
            {
                return;
            }
            // Example: "bc_type=inlet;inlet_type=velocity;" yields two pairs plus a trailing empty
            // item, which the length check skips. Only the text between the first and second '='
            // becomes the value.
            string[] lPropertyStr1 = lDescription.Split(';');
            foreach (string item in lPropertyStr1)
            {
                string[] lPropertyStr2 = item.Split('=');
                if (lPropertyStr2.Length >= 2)
                {
                    // Keys with no input control are skipped here but are still checked for the
                    // parameter case below.
                    if (_idToInputControl.ContainsKey(lPropertyStr2[0]))
                    {
                        Control lControl = _idToInputControl[lPropertyStr2[0]];
                        if (lControl is TextBox)
                        {
                            TextBox lTextControl = (TextBox)lControl;
                            lTextControl.Text = lPropertyStr2[1];
                        }
                        else if (lControl is ComboBox)
                        {
                            ComboBox lComboControl = (ComboBox)lControl;
                            ICUtility.setSelectedValue(lComboControl , lPropertyStr2[1]);

                        }
                    }
                    // Keys containing "Parameter" are looked up in _idToParaCheckBox by the part
                    // before the first '|'. Exactly "Checked" checks that box; any other value
                    // unchecks it.
                    if (lPropertyStr2[0].Contains("Parameter"))
                    {
                        string[] splitProfile = lPropertyStr2[0].Split('|');
                        if (_idToParaCheckBox.ContainsKey(splitProfile[0]))
                        {
                            if (lPropertyStr2[1] == "Checked")
                            {
                                this._idToParaCheckBox[splitProfile[0]].CheckState = CheckState.Checked;
                            }
                            else
                            {
                                this._idToParaCheckBox[splitProfile[0]].CheckState = CheckState.Unchecked;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A combo box that keeps a stored value beside each display string. lItemList and
    /// lItemListDisplay stay index-aligned with the base items, because every add, insert, delete
    /// and clear updates all three. These members hide the base ones, so they run only when called
    /// through an ICEComboBox reference.
    /// </summary>
    public class ICEComboBox : ComboBox
    {
        List<string> lItemList;
        List<string> lItemListDisplay;
        public ICEComboBox() : base()
        {
            lItemList = new List<string>();
            lItemListDisplay = new List<string>();
        }

        public void AddItem(string item)
        {
            lItemList.Add(item);
            lItemListDisplay.Add(item);
            base.AddItem(item);
        }

        public void AddItem(string item, string itemDisplay)
        {
            lItemList.Add(item);
            // A null or empty display string falls back to the stored value itself.
            if (String.IsNullOrEmpty(itemDisplay))
                lItemListDisplay.Add(item);
            else
                lItemListDisplay.Add(itemDisplay);
            base.AddItem(lItemListDisplay[lItemListDisplay.Count - 1]);
        }

        public void InsertItem(int index, string item)
        {
            lItemList.Insert(index, item);
            lItemListDisplay.Insert(index, item);
            base.InsertItem(index, item);
        }

        public void InsertItem(int index, string item, string itemDisplay)
        {
            lItemList.Insert(index, item);
            if (String.IsNullOrEmpty(itemDisplay))
                lItemListDisplay.Insert(index, item);
            else
                lItemListDisplay.Insert(index, itemDisplay);
            // Reads back the display entry just inserted, which is itemDisplay or the fallback
            // value.
            base.InsertItem(index, lItemListDisplay[index]);
        }

        public void DeleteItemAt(int index)
        {
            lItemList.RemoveAt(index);
            lItemListDisplay.RemoveAt(index);
            base.DeleteItemAt(index);
        }

        public void Clear()
        {
            lItemList.Clear();
            lItemListDisplay.Clear();
            base.Clear();
        }

        new public string Text
        {
            get
            {
                // Returns the stored value at SelectedIndex, or "" when there are no items. With
                // items present but no selection (index -1), the list indexer throws.
                if (lItemList.Count > 0)
                    return lItemList[SelectedIndex];
                else
                    return "";
            }
            set
            {
                setItem(value);
            }
        }

        /// <summary>
        /// Case-insensitive match against stored values. The loop never stops early, so the last
        /// match wins, and with no match index stays 0. Example with items pressure and velocity:
        /// "VELOCITY" selects 1, "foo" selects 0. lValue must not be null while items exist, or
        /// ToLower throws.
        /// </summary>
        public void setItem(string lValue)
        {
            int index = 0;
            for (int i = 0; i < lItemList.Count; i++)
            {
                if (lValue.ToLower() == lItemList[i].ToLower())
                {
                    index = i;
                }
            }
            // With no items, index 0 fails Count >= 1 and the selection is left as it is.
            if (lItemList.Count >= index + 1)
                this.SelectedIndex = index;
        }
    }
}
