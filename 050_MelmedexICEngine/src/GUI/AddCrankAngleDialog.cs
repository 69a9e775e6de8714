/*
 * Dialog that adds crank angles to, or edits the selected angles in, the crank-angle list owned by
 * a CrankAngleSelectionDialog. Operation 1 adds either one angle or an evenly spaced series, and
 * any other value edits the current selection. Every input control is created once and kept in
 * dictionaries keyed by its property name. The property panel is rebuilt from GetPropertyString
 * whenever a choice changes which rows apply. On OK the entries are checked, turned into
 * "key=value;" topology and mesh-setting strings and passed to the owner dialog, which is
 * repopulated before this dialog closes.
 */
using System;
using System.Collections.Generic;

using Melmedex.UI.Toolkit;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;
using Melmedex.UI.Toolkit.Drawing;

using DES = Melmedex.Core.DataModel;

namespace Melmedex.ICEngine.GUI
{
    public class AddCrankAngleDialog : Dialog
    {

        /// <summary>
        /// Owner dialog whose crank-angle list this dialog reads and changes; every add, edit,
        /// lookup and list refresh goes through it.
        /// </summary>
        CrankAngleSelectionDialog
            _dialog;

        TableLayoutPanel
            _mainPanel,
            _propertyPanel;

        ScrollArea
            _paramArea;

        /// <summary>
        /// Dialog size in pixels; the main panel is bounded to this size and to 25 pixels less, and
        /// the property panel widths are derived from initWidth.
        /// </summary>
        int
            initWidth = 360,
            initHeight = 430;

        /// <summary>
        /// 1 selects add mode; the edit-only branches test for 2, while the title and row choices
        /// treat every value other than 1 as edit.
        /// </summary>
        int _operation = 1;

        Dictionary<string, Label>
            _idToLabel = new Dictionary<string, Label>();
        /// <summary>
        /// Holds every input control, combo boxes and text boxes alike, under the same keys as
        /// _idToLabel; layout and the mesh-setting string read controls through this map, while
        /// _idToCombo and _idToText give typed access to the same objects.
        /// </summary>
        Dictionary<string, Control>
            _idToInputControl = new Dictionary<string, Control>();

        Dictionary<string, ICEComboBox>
            _idToCombo = new Dictionary<string, ICEComboBox>();

        Dictionary<string, TextBox>
            _idToText = new Dictionary<string, TextBox>();

        Dictionary<string, Button>
            _idToButton = new Dictionary<string, Button>();

        UtilityClass
            _utility = new UtilityClass();

        /// <summary>
        /// Container for the property panel, placed inside the scroll area so long row lists can
        /// scroll.
        /// </summary>
        UserControl
            _uc = new UserControl();

        /// <summary>
        /// Mode and owner are stored before BuildUI, because the title, the default values and the
        /// row list all depend on them.
        /// </summary>
        public AddCrankAngleDialog(int Operation, CrankAngleSelectionDialog dialog)
        {
            _dialog = dialog;
            _operation = Operation;
            Location = new Point(100, 150);
            BuildUI();
        }

        public AddCrankAngleDialog()
            : this(1,null)
        {
        }

        void
            BuildUI()
        {
            if (_operation == 1)
            {
                Text = "Add Angle";
            }
            else
            {
                Text = "Edit Description";
            }

            // The fixed size set here is also the upper bound given to the main panel in
            // BuildDialog.
            Size = new Size(initWidth,initHeight);
            BuildDialog();

            TopMost = true;
        }

        void DetermineButtonState()
        {
        }

        /// <summary>
        /// InitializeControls must run first: it creates _propertyPanel, _paramArea and every
        /// dictionary entry that InitializeMainPanel and PopulatePropertyPanel look up by key.
        /// </summary>
        void BuildDialog()

        {
            InitializeControls();
            _mainPanel = InitializeMainPanel();

            // With the 360 x 430 starting size, the main panel may range from 335 x 405 up to 360
            // x 430.
            Size maximumSize = new Size();
            Size minimumSize = new Size();
            maximumSize.Height = initHeight;
            maximumSize.Width = initWidth;
            minimumSize.Height = initHeight - 25;
            minimumSize.Width = initWidth - 25;
            _mainPanel.MaximumSize = maximumSize;
            _mainPanel.MinimumSize = minimumSize;
            SetControl(_mainPanel);
        }

        /// <summary>
        /// Checks only the fields that the current Add Angle Option uses. In edit mode that combo
        /// still holds its default "Single", so the Angle box, which RefreshData filled from the
        /// selection, is the one checked.
        /// </summary>
        void ok_Click(object sender, EventArgs args)
        {
            if (_idToCombo["Add Angle Option"].Text == "Single")
            {
                if(!ICUtility.isNumber(_idToText["Angle"].Text))
                {
                    MessageBox.Show("Incorrect angle has been entered");
                    return;
                }
            }
            else
            {
                if (!ICUtility.isNumber(_idToText["Start Angle"].Text))
                {
                    MessageBox.Show("Incorrect start angle has been entered");
                    return;
                }
                if (!ICUtility.isNumber(_idToText["Interval"].Text))
                {
                    MessageBox.Show("Incorrect interval has been entered");
                    return;
                }
                if (!ICUtility.isNumber(_idToText["Number of Angles"].Text))
                {
                    MessageBox.Show("Incorrect angle has been entered");
                    return;
                }
            }
            try { ICUtility.ConvertToDblICE(_idToText["Angle"].Text); }
            catch { }
            // Add mode branches on Single or Multiple; every other mode edits the selected angles.
            if (_operation == 1)
            {
                if (_idToCombo["Add Angle Option"].Text == "Single")
                {
                    AddAngle();
                }
                else
                {
                    AddAngleMultiple();
                }
            }
            else
                EditAngle();
        }

        void cancel_Click(object sender, EventArgs args)
        {
            Close();
        }
        void AddAngle()
        {

            // The owner inserts the angle with status "Not generated" together with the current
            // topology and mesh strings; a return of -1 means an angle with a very close value is
            // already listed.
            int retVal = _dialog.AddItemToCAListView(ICUtility.ConvertToDblICE(_idToText["Angle"].Text), _idToText["Description"].Text, "Not generated", GetTopoPropString(), GetMeshSettingString(), 0d, 0d);

            // Warns when the angle is outside the key-grid range; the method then continues.
            if(!ICUtility.isKeyGridAngleValid(ICUtility.ConvertToDblICE(_idToText["Angle"].Text)))
                {

                    MessageBox.Show("Crank angle out of range");

                    }

            if(retVal == -1)
            {
                MessageBox.Show("Angle with very close value already exists");
                return;

            }

            // The list is redrawn and focus is handed back to the crank-angle dialog before this
            // one closes.
            _dialog.PopulateCAListVeiw();
            ICUtility.FocusCADialog(null);
            Close();

        }

        void AddAngleMultiple()
        {
            // Reads the series settings. Number of Angles is parsed as a double and truncated by
            // the cast, so "3.7" yields 3 angles, and a value of 0 or less adds nothing.
            double StartAngle = ICUtility.ConvertToDblICE(_idToText["Start Angle"].Text);
            double Interval = ICUtility.ConvertToDblICE(_idToText["Interval"].Text);
            int NumAngles = (int)ICUtility.ConvertToDblICE(_idToText["Number of Angles"].Text);
            string listClose = "";
            string listOutOfRange = "";

            // Spark SOI and SOI Radius are disabled while Multiple is chosen; they are enabled
            // again here before the per-angle loop runs.
            _idToCombo["Spark SOI"].Enabled = true;
            _idToText["SOI Radius"].Enabled = true;

            // Each angle is Start + i × Interval; Start 0, Interval 10 and 3 angles give 0, 10 and
            // 20.
            for (int i = 0; i < NumAngles; i++)
            {
                double angle = StartAngle + i * Interval;
                if (!ICUtility.isKeyGridAngleValid(angle))
                {
                    listOutOfRange = listOutOfRange+angle.ToString()+",";
                }
                // The Angle box has angle_Changed attached, which sets Spark SOI from the angle.
                // Writing each angle here lets the mesh-setting string built next follow that
                // angle.
                _idToText["Angle"].Text = angle.ToString();
                int retVal = _dialog.AddItemToCAListView(angle, _idToText["Description"].Text, "Not generated", GetTopoPropString(), GetMeshSettingString(), 0d, 0d);
                if(retVal == -1)
                {
                    listClose = listClose + angle.ToString() + ",";
                }
            }
            // Rejected and out-of-range angles are gathered as comma-ended lists such as "10,20,"
            // and reported once after the loop, so one failure does not stop the remaining angles.
            if(!string.IsNullOrEmpty(listClose))
            {
                MessageBox.Show("Crank angles with values close to the following  angles: " + listClose + " already exist");
            }
            if (!string.IsNullOrEmpty(listOutOfRange))
            {
                MessageBox.Show("Following crank angles are out of solution range. \n Angles: " + listOutOfRange);
            }

            _dialog.PopulateCAListVeiw();
            ICUtility.FocusCADialog(null);
            Close();
        }

        void EditAngle()
        {
            Dictionary<double, string> selctedAngleAndSataus = new Dictionary<double, string>();
            // Fills a map from each selected angle to its status text, such as "Not generated".
            _dialog.getSelectedAnglesAndStatus(ref selctedAngleAndSataus );

            // Only angles still marked Not generated get new topology and mesh settings; generated
            // ones keep their settings and take the new description only when a single angle is
            // selected.
            foreach (double angle in selctedAngleAndSataus.Keys)
            {
                if (selctedAngleAndSataus[angle] == "Not generated")
                {
                    // The selection count is passed to the owner along with the new description
                    // and settings.
                    int retVal = _dialog.EditMeshSettingsForCA(angle, _idToText["Description"].Text, GetTopoPropString(), GetMeshSettingString(), selctedAngleAndSataus.Count);
                    // A -1 result stops the edit at this angle: the message is shown and the list
                    // is not repopulated.
                    if (retVal == -1)
                    {
                        MessageBox.Show("Angle with very close value does not exists");
                        return;
                    }
                }
                else if (selctedAngleAndSataus.Count == 1)
                {
                    _dialog.EditDescriptionForCA(angle, _idToText["Description"].Text);
                }
            }

            _dialog.PopulateCAListVeiw();
            ICUtility.FocusCADialog(null);
            Close();
        }

        string GetTopoPropString()
        {
            // Yields, for example, "Topology Option=Full;Chamber Decomposition=Yes".
            return string.Format("Topology Option={0};Chamber Decomposition={1}", _idToCombo["Topology Option"].Text, _idToCombo["Chamber Decomposition"].Text);
        }

        string GetMeshSettingString()
        {
            // Joins each mesh-setting key with its control's current text, for example "Mesh
            // Type=Medium;Mesh Size=2.000;Inflation=No;Num_Inflation_Lyr=4;". Every pair ends with
            // ';', and RefreshMeshSettingData parses this same layout back into the controls. The
            // string is empty for an imported angle in edit mode.
            string mSettingStr = "";
            List<String> SettingList = GetMeshSettings();
            for (int i = 0; i < SettingList.Count; i++)
            {
                mSettingStr += SettingList[i];
                mSettingStr += "=";
                // Text boxes and combo boxes both add their displayed text; a control of any other
                // type adds an empty value after '='.
                Control inputCtrl = _idToInputControl[SettingList[i]];
                if (inputCtrl is Melmedex.UI.Toolkit.TextBox)
                {
                    TextBox txtBox = (TextBox)inputCtrl;
                    mSettingStr += txtBox.Text;
                }
                else if (inputCtrl is ComboBox)
                {
                    ComboBox cBox = (ComboBox)inputCtrl;
                    mSettingStr += cBox.Text;
                }
                mSettingStr += ";";
            }
            return mSettingStr;
         }

        TableLayoutPanel InitializeMainPanel()
        {
            // Three rows take 2%, 80% and 18% of the height: the top row is left empty as a
            // spacer, the middle row holds the scrolling property area and the bottom row holds
            // the buttons.
            TableLayoutPanel mainPanel = new TableLayoutPanel();
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 2);
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 80);
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 18);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 100);

            PopulatePropertyPanel();
            // Cell arguments are given in (row, column) order, here row 1 and then row 2 of the
            // single column.
            mainPanel.Controls.Add(_paramArea, 1, 0);
            mainPanel.Controls.Add(InitializeOkButtonPanel(), 2, 0);

            return mainPanel;

        }

        TableLayoutPanel InitializeOkButtonPanel()
        {
            // OK and Close go in the two 45% columns, at columns 0 and 2, with the 10% column
            // between them left empty as a gap.
            TableLayoutPanel okCancelPanel = new TableLayoutPanel();
            okCancelPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            okCancelPanel.Columns.Add(TableLayoutSizeType.Percent, 45);
           okCancelPanel.Columns.Add(TableLayoutSizeType.Percent, 10);
            okCancelPanel.Columns.Add(TableLayoutSizeType.Percent, 45);



            _idToButton["OK"] = _utility.GetButton("OK");
            _idToButton["OK"].Click += ok_Click;
            okCancelPanel.Controls.Add(_idToButton["OK"], 0, 0);
           // The button stored under "Cancel" is labelled "Close"; both end in cancel_Click, which
           // closes the dialog without changes.
           _idToButton["Cancel"] = _utility.GetButton("Close");
            _idToButton["Cancel"].Click += cancel_Click;
            okCancelPanel.Controls.Add(_idToButton["Cancel"], 0, 2);           
          
           return okCancelPanel;
        }

        void PopulatePropertyPanel()
        {
            List<String> propList = GetPropertyString();

            // Height is 25 pixels per row plus one extra row; 9 rows give 250 pixels, with a
            // 245-pixel minimum.
            int nRows = propList.Count;
            int pHeight = 25 * (nRows+1);
            _propertyPanel.MaximumSize = new Size(initWidth-32, pHeight);
            _propertyPanel.MinimumSize = new Size(initWidth-40, pHeight-5);

            _uc.MaximumSize = new Size(initWidth-32, pHeight);
            _uc.MinimumSize = new Size(initWidth - 40, pHeight - 5);
           // The panel is cleared and rebuilt each time, so the same control objects are moved
           // back in and keep their entered values when rows appear or disappear.
           _propertyPanel.Rows.Clear();           
            _propertyPanel.Columns.Clear();
            _propertyPanel.Controls.Clear();
            // Integer division splits the height; 9 rows get 11% each. The list always holds at
            // least Angle and Description, so nRows is never zero.
            int rowHeightPercent = 100 / nRows;
            int i;
            for (i = 0; i < nRows; i++)
            {
                _propertyPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeightPercent);
            }
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 58);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 2);
            int row = 0;


            // Row i holds the label in column 0 and its input in column 1; the third, 2% column
            // stays empty as a margin.
            for (i = 0; i < propList.Count; i++)
            {
            
                _propertyPanel.Controls.Add(_idToLabel[propList[i]], i, row);
                _propertyPanel.Controls.Add(_idToInputControl[propList[i]], i, row + 1);
            }
        }

        List<String> GetPropertyString()
        {
            List<String> str = new List<string>();
            // Add mode shows the option combo and then either one Angle row or the three series
            // rows. Edit mode shows only the read-only Angle.
            if (_operation == 1)
            {
                str.Add("Add Angle Option");
                if (_idToCombo["Add Angle Option"].Text == "Single")
                {
                    str.Add("Angle");
                }
                else
                {
                    str.Add("Start Angle");
                    str.Add("Interval");
                    str.Add("Number of Angles");
                }
            }
            else
            {
                str.Add("Angle");
            }
            str.Add("Description");
            // Editing an imported angle offers only the description; no topology or mesh rows are
            // shown.
            if (_dialog.isSelectedCAImported() && _operation == 2)
                return str;

            // Topology rows and the Inflation row are left out only when solution type 3 is
            // combined with combustion solution type 1.
            if (ICUtility.getsolutionType() != 3 || ICUtility.getCombustionSolutionType() != 1)
            {
                str.Add("Topology Option");
                str.Add("Chamber Decomposition");
            }
            str.Add("Mesh Type");
            str.Add("Mesh Size");
            str.Add("Num_Inflation_Lyr");
            if (ICUtility.getsolutionType() != 3 || ICUtility.getCombustionSolutionType() != 1)
                str.Add("Inflation");
            // Spark rows appear only for solution type 3 when at least one spark location exists,
            // and SOI Radius only when Spark SOI is "Yes".
            List<double[]> pos =new List<double[]>();
            ICUtility.GetSparkLocation(ref pos);
            if (ICUtility.getsolutionType() == 3 && pos.Count>0)
            {
                str.Add("Spark SOI");
                if (_idToCombo["Spark SOI"].Text == "Yes")
                    str.Add("SOI Radius");
            }
            return str;


        }

        List<String>GetMeshSettings()
        {
             List<string> str = new List<string>();
            // Lists the keys written into the mesh-setting string. It follows the same rules as
            // GetPropertyString, except that Inflation is always included and topology keys are
            // never included.
            if (_dialog.isSelectedCAImported() && _operation == 2)
                return str;
            str.Add("Mesh Type");
            str.Add("Mesh Size");
            str.Add("Inflation");
            str.Add("Num_Inflation_Lyr");
            List<double[]> pos = new List<double[]>(); ;
            ICUtility.GetSparkLocation(ref pos);
            if (ICUtility.getsolutionType() == 3 && pos.Count>0)
            {
                str.Add("Spark SOI");
                if (_idToCombo["Spark SOI"].Text == "Yes")
                    str.Add("SOI Radius");
            }
            return str;
        }

        void
            InitializeControls()
        {

            // The order of this list matters: the control creation below walks it by the running
            // index i, so inserting or moving an entry shifts every control onto a different key.
            List<String> propList = new List<string>();
            propList.Add("Add Angle Option");
            propList.Add("Angle");
            propList.Add("Start Angle");
            propList.Add("Interval");
            propList.Add("Number of Angles");
            propList.Add("Description");

            propList.Add("Topology Option");
            propList.Add("Chamber Decomposition");
            propList.Add("Mesh Type");
            propList.Add("Mesh Size");
            propList.Add("Inflation");
            propList.Add("Num_Inflation_Lyr");
            propList.Add("Spark SOI");
            propList.Add("SOI Radius");
            //Create Labels

            for (int j = 0; j < propList.Count; j++)
            {
                _idToLabel[propList[j]] = _utility.GetLabel(propList[j]);
            }

            // Index 0 is the Single/Multiple combo. Changing it rebuilds the rows and enables or
            // disables the spark controls.
            int i = 0;
            List<string> choices = new List<string>();
            choices.Clear();
            choices.Add("Single");
            choices.Add("Multiple");
            _idToCombo[propList[i]] = _utility.GetCombo(choices,0);
            _idToCombo[propList[i]].SelectionChanged += addAngleType_Changed;
            _idToInputControl[propList[i]] = _idToCombo[propList[i]];

            i++;

            _idToText[propList[i]] = _utility.GetTextBox("", true);
            _idToText[propList[i]].TextChanged += angle_Changed;
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            i++;

            _idToText[propList[i]] = _utility.GetTextBox("", true);
            _idToText[propList[i]].TextChanged += angle_Changed;
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            i++;
            // Default values: Interval starts at 10 and Number of Angles at 1.
            string defaultValue = 10.ToString();
            _idToText[propList[i]] = _utility.GetTextBox(defaultValue.ToString(), true);
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            i++;
            defaultValue = 1.ToString();
            _idToText[propList[i]] = _utility.GetTextBox(defaultValue.ToString(), true);
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            i++;


            // Description starts as "By User" and is created with a different second argument from
            // the other text boxes.
            defaultValue = "By User";
            _idToText[propList[i]] = _utility.GetTextBox(defaultValue, false);
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            i++;

            // Topology Option offers Full or Single; Chamber Decomposition, next, offers Yes, No
            // or Program Controlled. Both start on their first choice.
            choices.Clear();
            choices.Add("Full");
            choices.Add("Single");
            _idToCombo[propList[i]] = _utility.GetCombo(choices, 0);
            _idToInputControl[propList[i]] = _idToCombo[propList[i]];
            i++;

            choices.Clear();
            choices.Add("Yes");
            choices.Add("No");
            choices.Add("Program Controlled");
            _idToCombo[propList[i]] = _utility.GetCombo(choices, 0);
            _idToInputControl[propList[i]] = _idToCombo[propList[i]];
            i++;
            choices.Clear();

            // Solution type 1, or type 3 without combustion type 1, offers Medium, Fine and
            // Coarse, with Medium first. Type 3 with combustion type 1 offers only Coarse and
            // Fine. For any other solution type the list stays empty.
            if (ICUtility.getsolutionType() == 1 || (ICUtility.getsolutionType() == 3 && ICUtility.getCombustionSolutionType() != 1))              
            {

                choices.Add("Medium");
                choices.Add("Fine");               
                choices.Add("Coarse");


            }
            else if (ICUtility.getsolutionType() == 3 && ICUtility.getCombustionSolutionType() == 1)
            {
                choices.Add("Coarse");
                choices.Add("Fine"); 
            }
            _idToCombo[propList[i]] = _utility.GetCombo(choices, 0);
            _idToCombo[propList[i]].SelectionChanged += meshType_Changed;
            _idToInputControl[propList[i]] = _idToCombo[propList[i]];
            i++;

            // Mesh Size starts at the reference size, the same value that meshType_Changed scales.
            string cRadius = ICUtility.GetRefsizeValue().ToString();
            _idToText[propList[i]] = _utility.GetTextBox(cRadius.ToString(), true);
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            _idToText[propList[i]].TextChanged += meshSize_Changed;

            i++;
            // Inflation offers No or Yes; it shares sparkBOI_Changed, so changing it also rebuilds
            // the property panel.
            choices.Clear();
            choices.Add("No");
            choices.Add("Yes");
            _idToCombo[propList[i]] = _utility.GetCombo(choices, 0);
            _idToCombo[propList[i]].SelectionChanged += sparkBOI_Changed;
            _idToInputControl[propList[i]] = _idToCombo[propList[i]];
            i++;


            // Num_Inflation_Lyr starts at 4, and SOI Radius below starts at 0 until
            // PopulateDefaults replaces it.
            int val = 4;
            defaultValue = val.ToString();
            _idToText[propList[i]] = _utility.GetTextBox(defaultValue.ToString(), true);
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            i++;

            choices.Clear();
            choices.Add("No");
            choices.Add("Yes");
            _idToCombo[propList[i]] = _utility.GetCombo(choices, 0);
            _idToCombo[propList[i]].SelectionChanged += sparkBOI_Changed;
            _idToInputControl[propList[i]] = _idToCombo[propList[i]];
            i++;


            defaultValue = 0.ToString();
            _idToText[propList[i]] = _utility.GetTextBox(defaultValue.ToString(), true);
            _idToInputControl[propList[i]] = _idToText[propList[i]];
            i++;

            // The scroll area and the property panel have to exist before RefreshData or
            // PopulateDefaults run, and before BuildDialog lays them out.
            _paramArea = new ScrollArea();
            _propertyPanel = new TableLayoutPanel();
            _uc.Controls.Add(_propertyPanel);
            _paramArea.SetControl(_uc);

            // Edit mode loads values from the selected list entry; add mode loads the project
            // defaults.
            if (_operation == 2)
            {
                RefreshData();
            }
            else
            {
                PopulateDefaults();
            }
        }

        /// <summary>
        /// Whenever Angle or Start Angle changes, Spark SOI is set again from the new value.
        /// </summary>
        void angle_Changed(object sender, TextBoxTextChangedEventArgs arg)
        {
            PopulateSparkBOI();
        }

        void meshSize_Changed(object sender, TextBoxTextChangedEventArgs arg)
        {
        }

        /// <summary>
        /// Spark SOI decides whether the SOI Radius row is shown, so the panel is rebuilt.
        /// </summary>
        void sparkBOI_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulatePropertyPanel();

        }

        void addAngleType_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulatePropertyPanel();


            // In Multiple mode one Spark SOI choice cannot fit every angle, so both spark inputs
            // are disabled until Single is chosen again.
            if ( _idToCombo["Add Angle Option"].Text == "Single")
            {
                _idToCombo["Spark SOI"].Enabled = true;
                _idToText["SOI Radius"].Enabled = true;
            }

            else
            {
                _idToCombo["Spark SOI"].Enabled = false;
                _idToText["SOI Radius"].Enabled = false;
            }
        }

        void meshType_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // With a reference size of 2.0 in the first branch, Coarse gives "3.000", Medium
            // "2.000" and Fine "1.600". For other solution types Mesh Size is left unchanged.
            double refSize = ICUtility.GetRefsizeValue();

            if (ICUtility.getsolutionType() == 1 || (ICUtility.getsolutionType() == 3 && ICUtility.getCombustionSolutionType() != 1))
            {
                if (_idToCombo["Mesh Type"].Text == "Coarse")
                    _idToText["Mesh Size"].Text = (1.5 * refSize).ToString("F3");
                else if (_idToCombo["Mesh Type"].Text == "Medium")
                    _idToText["Mesh Size"].Text = (refSize).ToString("F3");
                else if (_idToCombo["Mesh Type"].Text == "Fine")
                    _idToText["Mesh Size"].Text = (0.8 * refSize).ToString("F3");

            }
            else if (ICUtility.getsolutionType() == 3)
            {
                 // Reached only for solution type 3 with combustion type 1: with a reference size
                 // of 2.0, Coarse gives "2.000" and Fine "1.333".
                 if (_idToCombo["Mesh Type"].Text == "Coarse")
                    _idToText["Mesh Size"].Text = (refSize).ToString("F3");
                else if (_idToCombo["Mesh Type"].Text == "Fine")
                    _idToText["Mesh Size"].Text = (0.6666666666666666 * refSize).ToString("F3");

            }
        }
        void RefreshData()
        {
            string angleStr="", descrptn="", topoproopStr="", mSettingString="";
                    // Loads the selected entry's angle, description, topology string and
                    // mesh-setting string through the owner dialog.
                    _dialog.GetSelectedAngleAndDescrptn(ref angleStr, ref descrptn, ref topoproopStr, ref mSettingString);
                    

            _idToText["Angle"].Text = angleStr;
            // The angle identifies the entry being edited, so it cannot be changed in edit mode.
            _idToText["Angle"].Enabled = false;

            _idToText["Description"].Text = descrptn;
            Dictionary<string, string> topoProp = new Dictionary<string, string>();
            // The topology string must hold both keys; the dictionary indexers below throw
            // KeyNotFoundException if either key is missing.
            _utility.createPropertyDictionaryFromString(topoproopStr, ref topoProp, ';', '=');
            _idToCombo["Topology Option"].setItem(topoProp["Topology Option"]);
            _idToCombo["Chamber Decomposition"].setItem(topoProp["Chamber Decomposition"]);
            // Imported angles keep the creation defaults, because their mesh rows are hidden and
            // their mesh-setting string is empty.
            if (!_dialog.isSelectedCAImported())
                RefreshMeshSettingData(mSettingString);

            // When every selected angle is already generated, all topology, spark and mesh inputs
            // are locked and only the description stays editable.
            if (!isTopoEditable())
            {
                _idToCombo["Topology Option"].Enabled = false;
                _idToCombo["Spark SOI"].Enabled = false;
                _idToText["SOI Radius"].Enabled = false;
                _idToCombo["Mesh Type"].Enabled = false;
                _idToText["Mesh Size"].Enabled = false;
                _idToCombo["Inflation"].Enabled = false;
                _idToText["Num_Inflation_Lyr"].Enabled = false;
                _idToCombo["Chamber Decomposition"].Enabled = false;
            }

            Dictionary<double, string> CrankAngleStatus = new Dictionary<double, string>();
               _dialog.getSelectedAnglesAndStatus(ref CrankAngleStatus);
               // With more than one angle selected the description is locked, in line with
               // EditAngle, which applies a new description to generated angles only for a single
               // selection.
               if(CrankAngleStatus.Count>1)
                 _idToText["Description"].Enabled = false;
        }

        void RefreshMeshSettingData(string lSettingString)
        {
            string mSettingString = lSettingString;
            // Splits the "key=value;" string from GetMeshSettingString. The empty piece after the
            // trailing ';' and any key with no control are skipped. Only the part after the first
            // '=' is used.
            foreach (string setting in mSettingString.Split(';'))
            {
                string[] Keyvalue = setting.Split('=');
                if (Keyvalue.Length < 2)
                    continue;
                if (!_idToInputControl.ContainsKey(Keyvalue[0]))
                    continue;
                Control inputCtrl = _idToInputControl[Keyvalue[0]];
                if (inputCtrl is Melmedex.UI.Toolkit.TextBox)
                {
                    TextBox txtBox = (TextBox)inputCtrl;
                    txtBox.Text = Keyvalue[1];
                }
                else if (inputCtrl is ComboBox)
                {
                    ComboBox cBox = (ComboBox)inputCtrl;
                    ICUtility.setSelectedValue(cBox, Keyvalue[1]);

                }
            }

        }

        void PopulateDefaults( )
        {
            string topoInfo = "";
            
            // The default topology string must contain both "Topology Option" and "Chamber
            // Decomposition", or the lookups below throw.
            _dialog.GetTopoTypeOfDefault(ref topoInfo);

            Dictionary<string, string> topoProp = new Dictionary<string, string>();
            _utility.createPropertyDictionaryFromString(topoInfo, ref topoProp, ';', '=');
            _idToCombo["Topology Option"].setItem(topoProp["Topology Option"]);
            _idToCombo["Chamber Decomposition"].setItem(topoProp["Chamber Decomposition"]);

            string meshType = "";
            string meshSize = "";
            
            // The output parameters come in size-then-type order.
            ICUtility.GetDefaultMeshTypeSize(ref meshSize, ref meshType, null);
            _idToCombo["Mesh Type"].setItem(meshType);
            _idToText["Mesh Size"].Text = meshSize;
            // The spark radius default is the mesh size scaled by a fixed factor from ICUtility.
            _idToText["SOI Radius"].Text = (ICUtility._sperkRadiusConvFactor * ICUtility.ConvertToDblICE(meshSize)).ToString();
        

            string mSetting = "";
           ICUtility.GetDefaultMeshSettings(out mSetting, null);
           Dictionary<string, string> mSettingsDict = new Dictionary<string, string>();
            _utility.createPropertyDictionaryFromString(mSetting, ref mSettingsDict, ';', '=');
            // Inflation and layer count are set only when the default settings string contains
            // them; otherwise the values from InitializeControls remain.
            if (mSettingsDict.ContainsKey("Inflation"))
                _idToCombo["Inflation"].setItem(mSettingsDict["Inflation"]);
            if (mSettingsDict.ContainsKey("Num_Inflation_Lyr"))
                _idToText["Num_Inflation_Lyr"].Text = mSettingsDict["Num_Inflation_Lyr"];

        }

        void PopulateSparkBOI()
        {
            // Non-numeric text, including an empty box, leaves Spark SOI unchanged.
            if ( ICUtility.isNumber(_idToText["Angle"].Text))
            {
                double angle = ICUtility.ConvertToDblICE(_idToText["Angle"].Text);
                if (ICUtility.isSparkBOIValid(angle))
                {
                    _idToCombo["Spark SOI"].setItem("Yes");
                }
                else
                {
                    _idToCombo["Spark SOI"].setItem("No");
                }
                
              
                // Focus returns to the Angle box after Spark SOI is set.
                _idToText["Angle"].Focus();
            }
        }

        /// <summary>
        /// Returns true as soon as any selected angle is still "Not generated"; an empty selection
        /// returns false.
        /// </summary>
        bool isTopoEditable()
        {
            Dictionary<double, string> CrankAngleStatus = new Dictionary<double,string>();
            _dialog.getSelectedAnglesAndStatus(ref CrankAngleStatus);
            foreach(double angle in CrankAngleStatus.Keys)
            {
                if (CrankAngleStatus[angle] == "Not generated")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
