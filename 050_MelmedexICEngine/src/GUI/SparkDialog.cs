/*
 * Creates or edits one spark definition for the owning BCSettingDialog. The constructor builds
 * every input control once in InitializeControls and then lays them out in BuildDialog; the layout
 * reads those controls, so this order is required. All state is kept in dictionaries keyed by the
 * property captions, which tie the labels, inputs, parameter checkboxes, layout and stored text
 * together. On submit, GetDescriptionString turns the visible inputs into a "key=value;" string
 * that is handed to addSparkList or editSparkList. In edit mode, RefreshData parses the same
 * format from the selected spark back into the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;

namespace Melmedex.ICEngine.GUI
{
    public class SparkDialog : Dialog
    {
        #region CTOR
        /// <summary>
        /// Operation 1 shows a Create button, and 2 shows an OK button and loads the selected
        /// spark; any other value gets only the Close button.
        /// </summary>
        public SparkDialog(int Operation, BCSettingDialog dialog)
        {
            _dialog = dialog;
            _operation = Operation;
            Location = new Point(200, 150);
            BuildUI();
        }

        public SparkDialog()
            : this(1, null)
        {
        }
        #endregion
        #region Varialbes
        BCSettingDialog _dialog=null;
        int _operation;
        int initWidth = 450;
        int initHeight = 470;
        TableLayoutPanel _mainPanel = null;
        TableLayoutPanel _propertyPanel = new TableLayoutPanel();
        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        /// <summary>
        /// Buttons come from the owning dialog's GetButton and are keyed Apply, Edit or Cancel, not
        /// by their captions.
        /// </summary>
        Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        Dictionary<string, string> _inControlToProfile = new Dictionary<string, string>();
        List<string> _profileNames = new List<string>();
        ScrollArea hello = new ScrollArea();
        /// <summary>
        /// Holds a checkbox only for Initial Radius, Transition Radius, Start Crank Angle, Duration
        /// and Energy. Its presence decides whether a property gets a third control in the grid and
        /// whether a "|Parameter" entry is written.
        /// </summary>
        Dictionary<string, CheckBox> _idToParaCheckBox = new Dictionary<string, CheckBox>();
        #endregion
        #region Methods
        private void BuildUI()
        {
            Text = "Spark Properties";
            Size = new Size(initWidth, initHeight);
            // Controls are created before the layout because GetPrpertystringList reads the Fixed
            // Transition Radius combo and PopulatePropertyPanel looks every control up by name.
            InitializeControls();
            BuildDialog();
        }
        void DetermineButtonState()
        {
        }
        private void BuildDialog()
        {
            _mainPanel = InitializeMainPanel();

            // The main panel may shrink by 75 pixels each way from the initial size: 450x470 at
            // most and 375x395 at least.
            Size _maxSiz = new Size();
            Size _minSiz = new Size();
            _maxSiz.Height = initHeight;
            _maxSiz.Width = initWidth;
            _minSiz.Height = initHeight - 75;
            _minSiz.Width = initWidth - 75;
            _mainPanel.MaximumSize = _maxSiz;
            _mainPanel.MinimumSize = _minSiz;
            SetControl(_mainPanel);

        }
        /// <summary>
        /// Three columns (5/90/5) and three rows (5/80/15) frame the property panel at (1,1) and
        /// the button panel at (2,1). PopulatePropertyPanel runs once the panel has been added, and
        /// RefreshData runs only in edit mode, after the controls are placed.
        /// </summary>
        TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel retValue = new TableLayoutPanel();
            retValue.Columns.Add(TableLayoutSizeType.Percent, 5);
            retValue.Columns.Add(TableLayoutSizeType.Percent, 90);
            retValue.Columns.Add(TableLayoutSizeType.Percent, 5);
            retValue.Rows.Add(TableLayoutSizeType.Percent, 5);
            retValue.Rows.Add(TableLayoutSizeType.Percent, 80);
            retValue.Rows.Add(TableLayoutSizeType.Percent, 15);
            retValue.Controls.Add(_propertyPanel,1,1);
            retValue.Controls.Add(InitializeOkButtonPanel(),2,1);
            PopulatePropertyPanel();
            if (_operation == 2)
            {
                RefreshData();
            }
            return retValue;
        }
        TableLayoutPanel InitializeOkButtonPanel()
        {
            TableLayoutPanel retValue = new TableLayoutPanel();
            retValue.Rows.Add(TableLayoutSizeType.Percent, 70);
            retValue.Rows.Add(TableLayoutSizeType.Percent, 30);
            retValue.Columns.Add(TableLayoutSizeType.Percent, 30);
            retValue.Columns.Add(TableLayoutSizeType.Percent, 5);
            retValue.Columns.Add(TableLayoutSizeType.Percent, 30);
            retValue.Columns.Add(TableLayoutSizeType.Percent, 5);
            retValue.Columns.Add(TableLayoutSizeType.Percent, 30);
            // In create mode the Create button runs apply_Click, which adds the spark and keeps
            // the dialog open for another one.
            if (_operation == 1)
            {
                _idToButton["Apply"] = _dialog.GetButton("Create");
                _idToButton["Apply"].Click += new EventDelegate(apply_Click);
                retValue.Controls.Add(_idToButton["Apply"], 0,0);
            }
            if (_operation == 2)
            {
                _idToButton["Edit"] = _dialog.GetButton("OK");
                _idToButton["Edit"].Click += new EventDelegate(edit_Click);
                retValue.Controls.Add(_idToButton["Edit"],0,0);
            }
            // The Close button is added in every mode and closes without saving.
            _idToButton["Cancel"] = _dialog.GetButton("Close");
            _idToButton["Cancel"].Click += new EventDelegate(cancel_Click);
            retValue.Controls.Add(_idToButton["Cancel"],0,4);
            return retValue;
        }
        void cancel_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            Close();
        }
        /// <summary>
        /// Rebuilds the grid from scratch so it can be called again when Fixed Transition Radius
        /// changes. It reuses the control instances from the dictionaries, so typed values survive
        /// the rebuild.
        /// </summary>
        void PopulatePropertyPanel()
        {
            List<string> prop = GetPrpertystringList();

            int ncol = 12;
            _propertyPanel.Controls.Clear();
            _propertyPanel.Columns.Clear();
            _propertyPanel.Rows.Clear();
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent,5);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 35);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 35);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 20);

            // With ncol = 12 and <=, this adds 13 rows of 10 percent each.
            for (int i = 0; i <= ncol; i++)
            {
                _propertyPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
            }
            int row = 1;
            int col = 1;
            // The property at list index i goes at first argument 1 + i, with its label at second
            // argument 1, its input at 2 and any checkbox at 3. With Fixed Transition Radius set
            // to No, Transition Radius is left out and Start Crank Angle moves from index 7 to 6.
            for (int iter = 0; iter < prop.Count; iter++)
            {
                _propertyPanel.Controls.Add(_idToLabel[prop[iter]],
                                                 col + iter,
                                                 row);
                _propertyPanel.Controls.Add(_idToInputControl[prop[iter]],
                                                 col + iter,
                                                 row + 1);
                if (_idToParaCheckBox.ContainsKey(prop[iter]))
                {
                    _propertyPanel.Controls.Add(_idToParaCheckBox[prop[iter]],
                                                     col + iter,
                                                     row + 2);
                }
            }
        }
        /// <summary>
        /// The order here sets both the layout order and the order of entries in the description
        /// string. Transition Radius is listed only while the combo reads "Yes", so
        /// InitializeControls must already have created that combo.
        /// </summary>
        List<string> GetPrpertystringList()
        {
            List<string> retValue = new List<string>();
            retValue.Add("Name");
            retValue.Add("X-Center");
            retValue.Add("Y-Center");
            retValue.Add("Z-Center");
            retValue.Add("Initial Radius");
            retValue.Add("Fixed Transition Radius");
            if (_idToCombo["Fixed Transition Radius"].Text == "Yes")
            {
                retValue.Add("Transition Radius");
            }
            retValue.Add("Start Crank Angle");
            retValue.Add("Duration");
            retValue.Add("Energy");
            retValue.Add("Flame Speed Model");
            return retValue;
        }
        void InitializeControls()
        {
            List<string> prop = new List<string>();
            prop.Add("Name");
            prop.Add("X-Center");
            prop.Add("Y-Center");
            prop.Add("Z-Center");
            prop.Add("Initial Radius");
            prop.Add("Fixed Transition Radius");
            prop.Add("Transition Radius");
            prop.Add("Start Crank Angle");
            prop.Add("Duration");
            prop.Add("Energy");
            prop.Add("Flame Speed Model");
            UtilityClass _utility = new UtilityClass();
            // Labels are made for all eleven properties, including Transition Radius, so that row
            // can appear later without creating new controls.
            for (int iter = 0; iter < prop.Count; iter++)
            {
                _idToLabel[prop[iter]] = _dialog.GetLabel(prop[iter]);
                if (prop[iter] == "Initial Radius" || prop[iter] == "Start Crank Angle" || prop[iter] == "Transition Radius" || prop[iter] == "Duration" || prop[iter] == "Energy")
                {
                    _idToParaCheckBox[prop[iter]] = _utility.GetCheckBox();
                }
            }
            List<string> _options = new List<string>();
            // The steps below take properties by position through count, so they depend on the
            // exact order of prop. Reordering or inserting an entry there would pair controls and
            // defaults with the wrong names.
            int count = 0;
            // The default name uses the owner's current spark count, e.g. "Spark-3" when
            // getSparkCount returns 3.
            _idToText[prop[count]] = _dialog.GetTextBox("Spark-"+_dialog.getSparkCount().ToString(), false);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++;
            _idToText[prop[count]] = _dialog.GetTextBox("0", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++;
            _idToText[prop[count]] = _dialog.GetTextBox("0", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++;
            _idToText[prop[count]] = _dialog.GetTextBox("0", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++;
            // The numeric defaults, in order, are: centers 0, Initial Radius 0.0005, Transition
            // Radius 0.0007, Start Crank Angle 0, Duration 0.001 and Energy 0.
            _idToText[prop[count]] = _dialog.GetTextBox("0.0005", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++; 
            _options.Clear();
            _options.Add("Yes"); 
            _options.Add("No");
            // Index 0 picks "Yes", so Transition Radius is shown when the dialog opens; the
            // SelectionChanged handler rebuilds the grid on each change.
            _idToCombo[prop[count]] = _dialog.GetCombo(_options, 0);
            _idToCombo[prop[count]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(radChanged_Changed);
            _idToInputControl[prop[count]] = _idToCombo[prop[count]];
            count++;
            _idToText[prop[count]] = _dialog.GetTextBox("0.0007", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++; 
            _idToText[prop[count]] = _dialog.GetTextBox("0", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++;
            _idToText[prop[count]] = _dialog.GetTextBox("0.001", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++;
            _idToText[prop[count]] = _dialog.GetTextBox("0", true);
            _idToInputControl[prop[count]] = _idToText[prop[count]];
            count++;
            _options.Clear();
            _options.Add("Turbulent Curvature");
            _options.Add("Turbulent Length");
            _options.Add("Herweg-Maly");
            _options.Add("Laminar");
            _idToCombo[prop[count]] = _dialog.GetCombo(_options, 0);
            _idToInputControl[prop[count]] = _idToCombo[prop[count]];
            count++;
        }

        /// <summary>
        /// Rebuilding re-runs GetPrpertystringList, which adds or drops the Transition Radius row
        /// to match the new combo text.
        /// </summary>
        void radChanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulatePropertyPanel();
        }

        void edit_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            string name = "";
            string description = "";
            name = _idToText["Name"].Text;
            // checkName must pass before anything is sent to the owner; on failure the message is
            // shown and the dialog stays open.
            if (!ICUtility.checkName(name))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            GetDescriptionString(ref description);
            // A result of -1 from editSparkList is reported as a duplicate name and keeps the
            // dialog open; any other result closes it.
            int error = _dialog.editSparkList(name, description);
            if (error == -1)
            {
                MessageBox.Show("Spark with this name already exist");
                return;
            }
            Close();
        }
        void create_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {

            string name = _idToText["Name"].Text;
            if (!ICUtility.checkName(name))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            string description = "";
            GetDescriptionString(ref description);
            int error = _dialog.addSparkList(name, description);
            if (error == -1)
            {
                MessageBox.Show("Spark with this name already exist");
                return;
            }
            Close();
        }
        void apply_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {

            string name = _idToText["Name"].Text;
            if (!ICUtility.checkName(name))
            {
                MessageBox.Show(" The name cannot begin with a digit.");
                return;
            }
            string description = "";
            GetDescriptionString(ref description);
            // On -1 from addSparkList nothing changes and the user can rename the spark; on
            // success the dialog still stays open.
            int error = _dialog.addSparkList(name, description);
            if (error == -1)
            {
                MessageBox.Show("Spark with this name already exist");
                return;
            }
            // Offers a fresh default name from the updated spark count; all other fields keep
            // their values for the next spark.
            _idToText["Name"].Text = "Spark-" + _dialog.getSparkCount().ToString();
        }
        /// <summary>
        /// Writes each visible property except Name as "key=value;", followed by
        /// "key|Parameter=Checked;" or "key|Parameter=UnChecked;" for properties that have a
        /// checkbox. With default values and a clear box, the string starts
        /// "X-Center=0;Y-Center=0;Z-Center=0;Initial Radius=0.0005;Initial
        /// Radius|Parameter=UnChecked;Fixed Transition Radius=Yes;". A hidden Transition Radius is
        /// not written at all.
        /// </summary>
        void GetDescriptionString(ref string oDescription)
        {
            List<string> prop = GetPrpertystringList();
            // Name is dropped because callers pass it to the owner as a separate argument.
            if (prop.Contains("Name"))
            {
                prop.Remove("Name");
            }
            oDescription = "";
            Control inputControl;
            for (int iter = 0; iter < prop.Count; iter++)
            {
                oDescription += prop[iter];
                oDescription += "=";
                inputControl = _idToInputControl[prop[iter]];
                // A control that is neither a TextBox nor a ComboBox adds nothing between "=" and
                // ";".
                if (inputControl is TextBox)
                {
                    TextBox _intext = (TextBox)inputControl;
                    oDescription += _intext.Text;
                }
                else if (inputControl is ComboBox)
                {
                    ComboBox _incombo = (ComboBox)(inputControl);
                    oDescription += _incombo.Text;
                }
                oDescription += ";";
                if(_idToParaCheckBox.ContainsKey(prop[iter]))
                {
                    oDescription += prop[iter] + "|Parameter";
                    oDescription += "=";
                    if (_idToParaCheckBox[prop[iter]].CheckState == Melmedex.UI.Toolkit.CheckState.Checked)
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
        /// <summary>
        /// Loads the spark selected in the owner into the controls, reading the format that
        /// GetDescriptionString writes. An empty description leaves all defaults in place,
        /// including the name.
        /// </summary>
        void RefreshData()
        {
            string name = "";
            string description = "";
            _dialog.getSelectedSparkKey(ref name, ref description);
            if (description == "")
            {
                return;
            }
            _idToText["Name"].Text = name;
            string[] descriptionList = description.Split(';');
            Control inputControl;
            foreach (string s in descriptionList)
            {
                string[] keyValuePair = s.Split('=');
                // Pieces without an "=", such as the empty one after the final ";", are skipped.
                if (keyValuePair.Length < 2)
                {
                    continue;
                }
                // Keys with no matching input control, such as the "|Parameter" entries, fall
                // through to the checkbox branch below.
                if (_idToInputControl.ContainsKey(keyValuePair[0]))
                {
                    inputControl = _idToInputControl[keyValuePair[0]];

                    if (inputControl is TextBox)
                    {
                        TextBox _intext = (TextBox)inputControl;
                        _intext.Text = keyValuePair[1];
                    }
                    else if (inputControl is ComboBox)
                    {
                        ComboBox _incombo = (ComboBox)(inputControl);
                        ICUtility.setSelectedValue(_incombo, keyValuePair[1]);
                    }
                   
                }
                // For "Energy|Parameter=Checked" the key splits to "Energy", whose checkbox is
                // then ticked; any value other than "Checked" clears it.
                if (keyValuePair[0].Contains("Parameter"))
                {
                    string[] key = keyValuePair[0].Split('|');
                    if (_idToParaCheckBox.ContainsKey(key[0]))
                    {
                        if (keyValuePair[1] == "Checked")
                        {
                            _idToParaCheckBox[key[0]].CheckState = Melmedex.UI.Toolkit.CheckState.Checked;
                        }
                        else
                        {
                            _idToParaCheckBox[key[0]].CheckState = Melmedex.UI.Toolkit.CheckState.UnChecked;
                        }
                    }

                }
            }
        }
        #endregion
    }
}
