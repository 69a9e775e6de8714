/*
 * Collects one iso-surface definition: a name, a quantity, an iso-value mode and the value for
 * that mode. It either adds a new entry or edits the surface selected in the calling
 * PostImagesCreateDialog. Construction builds every input control into id-keyed dictionaries and
 * loads the shared iso-surface dictionary from ICUtility. It then lays out the property rows and,
 * when editing, fills them by parsing the stored entry. On OK the inputs become a key
 * "iso-surface-<name>" and a "Field=value;" description, which are written back through
 * ICUtility.setIsoSurfaceDictionary before the calling dialog repopulates its list.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using System.Text.RegularExpressions;

namespace Melmedex.ICEngine.GUI
{
    /// <summary>
    /// Class that implements dialog box to add iso surface
    /// </summary>
    public class AddIsoSurfaceDialog : Dialog
    {
        /// <summary>
        /// Source of the existing surface names and the selected surface key, and the target of
        /// PopulateZoneList after OK; the parameterless constructor leaves it null.
        /// </summary>
        private PostImagesCreateDialog _callingDialog = null;
        /// <summary>
        /// Not used by this dialog's own logic; only handed on to the AddQuanityDialog opened for
        /// "New Variable".
        /// </summary>
        private BCSettingDialog _maindialog = null;


        // dictionaries and lists necessary to build the dialog box appropriately
        private Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        /// <summary>
        /// Maps each field id to whichever control holds its value, TextBox or combo, so
        /// GetSavingString and RefreshData can treat all fields alike.
        /// </summary>
        private Dictionary<string, Melmedex.UI.Toolkit.Control> _idToInputControl = new Dictionary<string, Melmedex.UI.Toolkit.Control>();

        /// <summary>
        /// The same combo controls as in _idToInputControl, kept typed so their Text and
        /// SelectionChanged can be used directly.
        /// </summary>
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();

        /// <summary>
        /// Working copy of the shared iso-surface dictionary, keyed "iso-surface-&lt;name&gt;" with
        /// "Field=value;" descriptions; loaded in InitializeControls and written back whole after
        /// each add or edit.
        /// </summary>
        private Dictionary<string, string> _isoSurfaces = new Dictionary<string, string>();

        /// <summary>
        /// Dialog size; also the main panel's maximum, with the minimum 25 smaller in each
        /// direction.
        /// </summary>
        private int initWidth = 260;
        private int initHeight = 300;

        // Main elements of any dialog box
        private TableLayoutPanel _mainPanel;
        private Button _ok;
        private Button _cancel;

        /// <summary>
        /// Table layout panels to add dialog boxes properly with padding
        /// </summary>
        private TableLayoutPanel _propPanel;

        /// <summary>
        /// 1 selects the add path in ok_Click; any other value is treated as edit, which also
        /// prefills the fields from the selected surface.
        /// </summary>
        int _operation = 1;
        UtilityClass _utility = new UtilityClass();
        /// <summary>
        /// Set by AddSurface when the name is already taken, so ok_Click can keep the dialog open
        /// instead of refreshing and closing.
        /// </summary>
        private bool _addRejected = false;

        /// <summary>
        /// constructor method
        /// </summary>
        /// <param name="Operation"> 1 implies Add 2 implies Edit </param>
        /// <param name="dialog"></param>
        /// <param name="maindialog"></param>
        public AddIsoSurfaceDialog(int Operation, PostImagesCreateDialog dialog , BCSettingDialog maindialog)
        {
            // The fields must be set before BuildUI, because building the panel reads _operation
            // and, in edit mode, asks _callingDialog for the selected surface.
            this._callingDialog = dialog;

            this._operation = Operation;
            this._maindialog = maindialog;

            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            this.BuildUI();
        }

        /// <summary>
        /// default consturctor method
        /// </summary>
        public AddIsoSurfaceDialog()
            : this(1, null , null)
        {
        }

        /// <summary>
        /// Build UI - works on Initializing the dialog box
        /// </summary>
        private void BuildUI()
        {
            // sets the title of the dialog box
            this.Text = "Add Iso Surface";

            // sets the size of the dialog box
            Size = new Melmedex.UI.Toolkit.Drawing.Size(initWidth , initHeight);
   
            // builds the table that contains the form 
            BuildDialog();
            
        }

        private void DetermineButtonState()
        {
            
        }

        /// <summary>
        /// initial control for building the dialog box
        /// </summary>
        private void BuildDialog()
        {
            // initialize the controls to be created in the dialog box
            InitializeControls();

            // populate the controls with initial values
            _mainPanel = InitializeMainPanel();

            // The main panel may shrink by at most 25 from the dialog size; e.g. 260x300 gives a
            // range of 235x275 to 260x300.
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();

            maxSize.Height = initHeight;
            maxSize.Width = initWidth;

            minSize.Height = initHeight - 25;
            minSize.Width = initWidth - 25;

            _mainPanel.MaximumSize = maxSize ;
            _mainPanel.MinimumSize = minSize;
            
            // Sets the control panel
            this.SetControl(_mainPanel);
        }

        /// <summary>
        ///  event to ok events
        /// </summary>
        private void ok_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // The calling dialog's list is repopulated after either branch, except when
            // AddSurface rejected a duplicate name, which keeps the dialog open.
            if(_operation == 1)
            {
                // adds the surface to the dictionary
                AddSurface();
                // A rejected duplicate leaves the dialog open with the typed values so the user
                // can change the name.
                if (_addRejected)
                    return;
            }
            else
            {
                // edits the dictionary
                EditSurface();
            }

            // calls the calling dialog to repopulate the contents
            _callingDialog.PopulateZoneList();

            // closes the current dialog box
            this.Close();
        }
        
        public void AddSurface()
        {
            // The description starts empty because GetSavingString appends to whatever string it
            // is given.
            string inputString = "";
            string surfaceKey = "";

            List<string> surfaceList = new List<string>();
            // Fills surfaceList with the names the calling dialog currently shows; the new key is
            // compared against these, not against _isoSurfaces.
            _callingDialog.getAllSurface(ref surfaceList); 

            // gets the input string from the dictionary
            GetSavingString(ref surfaceKey , ref inputString);

            // checks if the surface is already present in the dictionary
            _addRejected = surfaceList.Contains(surfaceKey);
            // The comparison uses the full key including the "iso-surface-" prefix, e.g. typing
            // "core" is checked as "iso-surface-core".
            if (_addRejected)
            {
                MessageBox.Show("Surface with this name already exists");
                return;
            }
            else
            {
                // adds the surface to the dictionary
                _isoSurfaces[surfaceKey] = inputString;
                // The whole dictionary is passed back, so surfaces loaded at construction are
                // written out again alongside the new one.
                ICUtility.setIsoSurfaceDictionary(_isoSurfaces);
            }
        }

        public void EditSurface()
        {
            string inputString = "";

            // The new key comes from the edited name, so changing the name moves the entry under a
            // new key.
            string newKey = "";

            // get the input string for constructing the surface
            GetSavingString(ref newKey , ref inputString);

            string oldKey = "";
            // The key being edited is the one selected in the calling dialog when OK is pressed.
            _callingDialog.getSelectedSurfacekKey(ref oldKey);

            // Edits the surface dictionary
            _utility.renameDictionaryKey(oldKey , newKey , inputString , ref _isoSurfaces);
            
            // Writes the whole updated dictionary back, the same way as after an add.
            ICUtility.setIsoSurfaceDictionary(_isoSurfaces);
        }

        /// <summary>
        /// Get the string that is filled with the initial contents of the dialog box
        /// </summary>
        private void GetSavingString(ref string oName , ref string oDiscription)
        {
            // The prefix is prepended to whatever is typed, including an empty name, which yields
            // just "iso-surface-".
            oName = "iso-surface-" + _idToText["Surface Name"].Text ;
        
            List<string> propertyString = GetPropertyString();

            // Starts at 1 to skip "Surface Name", which lives in the key rather than the
            // description. E.g. Temperature, Absolute Value and 0 give "Qauntity=Temperature;Iso
            // Value Input=Absolute Value;Absolute Value=0;".
            for(int iIndex = 1; iIndex < propertyString.Count; iIndex++)
                {
                    oDiscription = oDiscription + propertyString[iIndex];
                    oDiscription = oDiscription +  "=" ;

                    // Only the value field for the current mode is in the list, so the other
                    // mode's value is not saved.
                    Melmedex.UI.Toolkit.Control currentControl =  _idToInputControl[propertyString[iIndex]];

                    // A control that matches neither type still writes "name=;" with an empty
                    // value.
                    if(currentControl is TextBox)
                    {
                        TextBox currentText = (TextBox)currentControl;
                        oDiscription = oDiscription + currentText.Text;
                    }
                    else if(currentControl is ComboBox)
                    {
                        ComboBox currentComboBox = (ComboBox)currentControl;
                        oDiscription = oDiscription + currentComboBox.Text;
                    }
                    
                    oDiscription = oDiscription  + ";";
                }
        }
        /// <summary>
        /// event on cancel button click
        /// </summary>
        private void cancel_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // close the dialog box
            this.Close();
        }

        /// <summary>
        /// Initialize the control panel
        /// </summary>
        private TableLayoutPanel InitializeMainPanel()
        {
            // Main panel table
            TableLayoutPanel _mainPanel = new TableLayoutPanel();
            // Three rows of 10, 60 and 30 percent and two columns of 40 and 60 percent; the
            // property panel spans both columns and the two buttons share index 2.
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 60);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 30);

            _mainPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
            _mainPanel.Columns.Add(TableLayoutSizeType.Percent, 60);

            // _propPanel must already exist here, which is why BuildDialog calls
            // InitializeControls before this method.
            _mainPanel.Controls.Add(_propPanel, 1, 0, 1, 2);
            PopulatePropertyPanel();
            // Prefilling runs after PopulatePropertyPanel, so the controls it fills are already in
            // the panel.
            if(_operation == 2)
            {
                RefreshData();
            }
            _ok = _utility.GetButton("OK");
            _ok.Click += new EventDelegate(ok_Click);
            _mainPanel.Controls.Add(_ok, 2, 0);

            _cancel = _utility.GetButton("Cancel");
            _cancel.Click += new EventDelegate(cancel_Click);
            _mainPanel.Controls.Add(_cancel, 2, 1);

            return _mainPanel;
        }

        /// <summary>
        /// Initialize Controls to be created
        /// </summary>
        private void InitializeControls()
        {
            // The order of this list matters: the blocks below walk it with currentIndex and
            // create the matching control for each position.
            List<string> controlName = new List<string>();
            
            controlName.Add("Surface Name");
            controlName.Add("Qauntity");
            controlName.Add("Iso Value Input");
            controlName.Add("Absolute Value");
            controlName.Add("Percentage of Range");

            for(int iIndex = 0; iIndex < controlName.Count ; iIndex++)
            {
                _idToLabel[controlName[iIndex]] = _utility.GetLabel(controlName[iIndex]);
            }

            // Positions 0 to 4 are, in order, the name TextBox, quantity combo, mode combo,
            // absolute value TextBox and percentage TextBox.
            int currentIndex = 0;
            List<string> currentItems = new List<string>();

            // The name starts empty; in edit mode RefreshData replaces it with the stored key
            // minus its prefix.
            _idToText[controlName[currentIndex]] = _utility.GetTextBox("", false);
            _idToInputControl[controlName[currentIndex]] = _idToText[controlName[currentIndex]];
            currentIndex++;
            currentItems.Clear();
            currentItems = this.GetQaunityList();

            // First item preselected, which is "Velocity-Magnitude" from GetQaunityList.
            _idToCombo[controlName[currentIndex]] = _utility.GetCombo(currentItems, 0);
            _idToCombo[controlName[currentIndex]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(this.quantity_Changed);
            _idToInputControl[controlName[currentIndex]] = _idToCombo[controlName[currentIndex]];
            currentIndex++;

            currentItems.Clear();
            currentItems.Add("Absolute Value");
            currentItems.Add("Percentage of Range");
            _idToCombo[controlName[currentIndex]] = _utility.GetCombo(currentItems, 0);
            _idToCombo[controlName[currentIndex]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(this.isoInput_Changed);
            _idToInputControl[controlName[currentIndex]] = _idToCombo[controlName[currentIndex]];
            currentIndex++;


            // Both value boxes are created up front even though only one is shown at a time, so a
            // value typed in one survives switching modes.
            _idToText[controlName[currentIndex]] = _utility.GetTextBox("0", true);
            _idToInputControl[controlName[currentIndex]] = _idToText[controlName[currentIndex]];
            currentIndex++;

            _idToText[controlName[currentIndex]] = _utility.GetTextBox("50", true);
            _idToInputControl[controlName[currentIndex]] = _idToText[controlName[currentIndex]];
            currentIndex++;

            // Loads the shared dictionary into _isoSurfaces by reference; AddSurface, EditSurface
            // and RefreshData all read this copy.
            ICUtility.getIsoSurfaceDictionary(ref this._isoSurfaces);

            // Created empty here and laid out by PopulatePropertyPanel, which clears it on each
            // call.
            this._propPanel = new TableLayoutPanel();
        }

        private List<string> GetQaunityList()
        {
            List<string> qaunitiesList = new List<string>();

            qaunitiesList.Add("Velocity-Magnitude");
            qaunitiesList.Add("Temperature");
            qaunitiesList.Add("Pressure");
            // "Phi" is offered only when getsolutionType() returns 3.
            if(ICUtility.getsolutionType() == 3)
            {
                qaunitiesList.Add("Phi");
            }
            List<string> extraVariableList = ICUtility.getExtraVariableList("PostImage");
            for(int iIndex = 0 ; iIndex < extraVariableList.Count ; iIndex++)
            {
                qaunitiesList.Add(extraVariableList[iIndex]);
            }
            // Added last so it follows any extra variables; selecting it triggers
            // quantity_Changed.
            qaunitiesList.Add("New Variable");
            return qaunitiesList;
        }

        private void isoInput_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // Rebuilding swaps the fourth property row between the absolute and percentage value
            // boxes.
            this.PopulatePropertyPanel();
        }

        private void RefreshFieldVariableList()
        {
            // Rebuilds the quantity items from scratch so an added variable appears in the list.
            this._idToCombo["Qauntity"].Clear();
            List<string> qaunitiesList = GetQaunityList();
            for (int iIndex = 0 ; iIndex < qaunitiesList.Count ; iIndex++)
            {
                this._idToCombo["Qauntity"].AddItem(qaunitiesList[iIndex]);
            }
        }

        public void AddandSetNewVariable(string iCurrentValue)
        {
            RefreshFieldVariableList();
            // Selects the newly added variable, then passes the same value on to the calling
            // dialog's method of the same name.
            ICUtility.setSelectedValue(this._idToCombo["Qauntity"], iCurrentValue);
            _callingDialog.AddandSetNewVariable(iCurrentValue);
        }

        private void quantity_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // Only the "New Variable" entry opens a dialog; other selections need no action here.
            if (this._idToCombo["Qauntity"].Text == "New Variable")
            {
                AddQuanityDialog newQuatintyDialog = new AddQuanityDialog(4, (Dialog)this, _maindialog);
                newQuatintyDialog.ShowDialog();
            }
        }
        private void PopulatePropertyPanel()
        {
            // Rows, columns and controls are all cleared first because this runs again on every
            // mode change.
            _propPanel.Controls.Clear();
            _propPanel.Rows.Clear();
            _propPanel.Columns.Clear();

            int numRows = 5;

            _propPanel.Columns.Add(TableLayoutSizeType.Percent, 50);
            _propPanel.Columns.Add(TableLayoutSizeType.Percent, 50);

            // The loop runs 0 through 5 inclusive, so six 10% rows are added for the four
            // properties.
            for (int iIndex = 0; iIndex <= numRows; iIndex++) _propPanel.Rows.Add(TableLayoutSizeType.Percent, 10);

            List<string> propertyControlList = GetPropertyString();
            int iCurrentRow = 0;
            // Each property gets its label at first index iIndex with second index 0 and its input
            // at second index 1, reusing the dictionary controls.
            for (int iIndex = 0; iIndex < propertyControlList.Count ; iIndex++)
            {
                _propPanel.Controls.Add(_idToLabel[propertyControlList[iIndex]], iIndex, iCurrentRow);
                _propPanel.Controls.Add(_idToInputControl[propertyControlList[iIndex]], iIndex, iCurrentRow + 1);
            }
        }

        private List<string> GetPropertyString()
        {
            List<string> propertyInput = new List<string>();

            propertyInput.Add("Surface Name");
            propertyInput.Add("Qauntity");
            propertyInput.Add("Iso Value Input");
            // Any mode text other than "Absolute Value" selects the percentage field.
            if(("Absolute Value") == (_idToCombo["Iso Value Input"].Text))
            {
                 propertyInput.Add("Absolute Value");
            }
            else
            {
                 propertyInput.Add("Percentage of Range");
            }
           
            return propertyInput;
        }

        private void RefreshData()
        {
            string selectedSurface = "";
            string surfaceData = "";

            _callingDialog.getSelectedSurfacekKey(ref selectedSurface);

            // A selected key missing from the dictionary, or one with an empty description, leaves
            // the default values in place.
            if (_isoSurfaces.ContainsKey(selectedSurface))
            {
                surfaceData = _isoSurfaces[selectedSurface];
            }

            if (surfaceData == "")
                return;

            // Replace with a count of 1 removes only the first match, e.g. "iso-surface-core"
            // shows as "core".
            Regex regularExpression = new Regex("iso-surface-");

            _idToText["Surface Name"].Text = regularExpression.Replace(selectedSurface, "", 1);

            // The trailing ";" produces an empty last segment, which the length check below skips.
            foreach (var varaibleSet in surfaceData.Split(';'))
            {
                var variableData = varaibleSet.Split('=');
                // Only names known to _idToInputControl are applied; a value holding another "="
                // keeps just the part before it.
                if ((variableData.Length >= 2) && (this._idToInputControl.ContainsKey(variableData[0])))
                {
                    var controlToFill = this._idToInputControl[variableData[0]];
                    if (controlToFill is TextBox)
                    {
                        var _fillText = (TextBox)controlToFill;
                        _fillText.Text = variableData[1];
                    }
                    else if (controlToFill is ComboBox)
                    {
                        var _fillText = (ComboBox)controlToFill;
                        ICUtility.setSelectedValue(_fillText, variableData[1]);
                    }
                }
            }
        }              
    }
}
