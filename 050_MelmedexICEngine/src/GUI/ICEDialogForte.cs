/*
 * Edits the solver settings of an engine component selected in the project schematic. The
 * constructor resolves the ICESetupData and ICEData references, Initializedefaults loads the
 * stored settings, and BuildUI builds four tabs (basic settings, boundary conditions,
 * initialization, report) plus an OK/Cancel row. Boundary conditions, injections, sparks and
 * initial settings are held as dictionaries from entry name to a "key=value;" description string,
 * and each list box is refilled from its dictionary's keys after a change. Basic and report
 * controls are flattened into one such string. ForteDialog windows receive this instance, and
 * public methods let them add, edit and look up entries; OK writes every setting back to the setup
 * entity, saves the boundary-condition file and marks the component cell up to date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.UI.Toolkit;
using Melviren.SceneGraph.View;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.ICEngine.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;

namespace Melmedex.ICEngine.GUI
{
    /// <summary>
    /// All widgets are created once, from the constructor through BuildUI. After that the
    /// dictionaries below are changed in place by the list handlers and the public methods, and
    /// only Ok_Click writes them back.
    /// </summary>
    public class ICEDialogForte : Dialog
    {
        /// <summary>
        /// Initial width and height given to the dialog by InitializeWidgets. The tab panels set
        /// their own minimum and maximum sizes separately.
        /// </summary>
        int initWidth = 400;
        int initHeight = 450;
        /// <summary>
        /// Both are set once in the constructor. _iceSetupRef is the target of every
        /// GetEntityPropertyQuery and SetEntityPropertyCommand call in this class.
        /// </summary>
        DataReference _iceSetupRef;
        DataReference _iceDataRef;
        GuiOperationContext _context;
        TableLayoutPanel _mainPanel;
        GroupBox _tabGroupBox;
        private UtilityClass _utility = new UtilityClass();
        /// <summary>
        /// Strings assigned to Tab.Name in BuildTab. The visible tab captions are set separately
        /// through the Tab constructor.
        /// </summary>
        private const string basicSettingTabName = "basicSettingTabName";
        private const string bcSettingsTabName = "bcSettingsTabName";
        private const string monitorDefTabeName = "monitorDefTabeName";
        private const string postProcessTabName = "preProcessTabName";
        private const string physicsSettingsTabName = "physicsSettingsTabName";
        private const string initializationTabName = "initializationTabName";
        private const string solutionControlTabName = "solutionControlTabName";

        TabControl _settingsTabControl;
        TabControl _chemistryTabControl;
        TabControl _solutionControlTab;
        TableLayoutPanel _OkPanel;
        ScrollArea _initialiZationPanel;
        UserControl _initiUserControl;
        TableLayoutPanel _initilizationPropertyPanel;
        GroupBox _tabGroupBoxBoundaryCondition;
        GroupBox _grpCombustionModel;
        ListBox _injectionpList;
        ListBox _sparkList;
        ListBox _initList;
        ListBox _bcNSList;
        TableLayoutPanel _basicSettingPanel;
        TableLayoutPanel _ReportPanel;
        /// <summary>
        /// Each maps an entry name shown in a list box to its description string. List boxes are
        /// rebuilt from the dictionary keys, so the dictionary, not the list box, holds the state
        /// that Ok_Click writes.
        /// </summary>
        Dictionary<string, string> _nameToBCDescpt = new Dictionary<string, string>();
        Dictionary<string, string> _nameToMonitorDescpt = new Dictionary<string, string>();
        /// <summary>
        /// Read in Initializedefaults and written back under "PatchSettings" in Ok_Click.
        /// </summary>
        List<string> _nameToPatchDescpt = new List<string>();
        /// <summary>
        /// Flattened basic and report settings in "key=value;" form. A property that has an
        /// angle-type combo also stores a companion "&lt;key&gt;_type" entry. An empty string means
        /// nothing is stored yet, and RefreshBasicSetting then leaves the controls as created.
        /// </summary>
        string _BasicSettingForte = "";
        Dictionary<string, string> _InjectionForte = new Dictionary<string, string>();
        Dictionary<string, string> _SparkForte = new Dictionary<string, string>();
        Dictionary<string, string> _nameToSolutionControl = new Dictionary<string, string>();
        Dictionary<string, string> _nameToInitSettings = new Dictionary<string, string>();
        /// <summary>
        /// Control registries keyed by property or button id. _idToInputControl is the one that
        /// RefreshBasicSetting and CreateBasicSettingDictionary walk, so every basic and report
        /// property needs an entry there. _idToText and _idToCombo hold the same controls grouped
        /// by type.
        /// </summary>
        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        Dictionary<string, CheckBox> _idToCheckBox = new Dictionary<string, CheckBox>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        Dictionary<string, Tab> _idToTab = new Dictionary<string, Tab>();
        Dictionary<string, Control> _idToInjectionControl = new Dictionary<string, Control>();
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, string> _tempEqnEventDictionary = new Dictionary<string, string>();
        List<ListBox> _postPlaneLists = new List<ListBox>();
        ContextMenu _rightclickMenu = new ContextMenu();
        Dictionary<string, CheckBox> _idToParaCheckBox = new Dictionary<string, CheckBox>();
        Dictionary<string, MenuItem> _idToMenuItem = new Dictionary<string, MenuItem>();
        /// <summary>
        /// Valve event angles keyed "&lt;valve&gt; open" and "&lt;valve&gt; close".
        /// InitializeBasicsettingControls fills it, and Angle_Type_Changed looks values up by the
        /// text of the angle-type combo.
        /// </summary>
        Dictionary<string, double> _listOfOpenClose = new Dictionary<string, double>();
        /// <summary>
        /// The selected schematic container must hold at least one ICESetupData entry, and its ICE
        /// component container at least one ICEData entry, because element [0] is taken without a
        /// check. Each lookup runs under a read lock on the container it queries, and the using
        /// block releases the lock. BuildUI runs last because Initializedefaults reads through
        /// _iceSetupRef.
        /// </summary>
        public ICEDialogForte(GuiOperationContext context)
        {
            _context = context;
            ICUtility.setUnitMaps();
            DataContainerReference modelCFDReference = context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            // get the component reference
            Melmedex.Core.DataModel.DataReference modelReferenceRef = Addin.GetSystemReferenceFromContainerReference(_context.CommandContext, modelCFDReference);
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelCFDContainerRef = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(modelReferenceRef, "ICE");
            using (((Melmedex.Core.Commands.IReadLockContainer)context.CommandContext).ContainerReadLock(modelCFDReference))
            {
                // The setup data comes from the selected container itself. The ICE data comes from
                // the component container returned by GetContainerForSystemComponentQuery.
                this._iceSetupRef = context.CommandContext.Project.GetDataReferencesByType(modelCFDReference, "ICESetupData")[0];
            }
            using (((Melmedex.Core.Commands.IReadLockContainer)context.CommandContext).ContainerReadLock(modelCFDContainerRef))
            {
                this._iceDataRef = context.Project.GetDataReferencesByType(modelCFDContainerRef, "ICEData")[0];
            }

            ICUtility.GetNSList(1);
            this.Location = new Point(100, 100);
            BuildUI();
        }
        public ICEDialogForte()
             : this(null)
        {
        }

        /// <summary>
        /// The order matters. Initializedefaults fills the dictionaries and _BasicSettingForte
        /// before BuildTab creates the controls that read them. PopulateAllLists needs the list
        /// boxes that BuildTab creates. BuildOkPanel must come before BuildDialog, which places
        /// _OkPanel in the main grid.
        /// </summary>
        private void BuildUI()
        {
            InitializeWidgets();
            Initializedefaults();
            BuildTab();
            PopulateAllLists();
            BuildOkPanel();
            BuildDialog();

        }
        private void InitializeWidgets()
        {
            this.Text = "Solver Settings";
            this.Size = new Size(initWidth, initHeight);
        }
        private void profileEditor_click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            OpenProfileEditor();
            return;
        }
        /// <summary>
        /// Opens the profile plot modally with a fresh scene graph view and this dialog passed in.
        /// The call blocks until the plot dialog closes.
        /// </summary>
        public void OpenProfileEditor()
        {
            SceneGraphView sceneGraphView = new SceneGraphView("GraphicsDispaly");
            ViewProfPlot dlg = new ViewProfPlot(sceneGraphView, this, 0);
            dlg.ShowDialog();
        }
        private void readProfile_click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            readProfileFiles();
            return;
        }
        /// <summary>
        /// The browse call returns the file path and, through lOperation, the profile operation
        /// that was picked. The detected file type then decides the route: CHEM and CPEL files go
        /// straight to ICEReadProfileFile, and a CSV file opens AddProfileFileDialog with the path.
        /// ErrorMessage is cleared first, so whatever it holds afterwards was set during this call.
        /// </summary>
        public void readProfileFiles()
        {
            int lOperation = 0;
            ICUtility.ErrorMessage = "";
            string filePath = ICUtility.BrowseProfileFile(ref lOperation);
            if (!string.IsNullOrEmpty(filePath))
            {
                int lFileType = 0;
                identifyProfileFileType(filePath, ref lFileType);
                // For a transient-profile operation the detected file type may differ from the
                // requested one. For every other operation they must match. A file that could not
                // be read or classified (-1) is refused either way.
                if (lFileType < 0 || (lFileType != lOperation && lOperation != (int)ICUtility.ProfileType.TransientProfile))
                {
                    MessageBox.Show("Please check the file type");
                    return;
                }
                if (lFileType != (int)ICUtility.ProfileFileType.CSV) //for chem and cpel
                {
                    // The container is read again from the current schematic selection, not from
                    // the references stored by the constructor. The same applies in every method
                    // that builds a dcr.
                    DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                    ICEReadProfileFile.InvokeAndWait(_context.CommandContext, dcr, filePath, lFileType);
                }
                else
                { //for csv
                    AddProfileFileDialog dialog = new AddProfileFileDialog(filePath, this);
                    dialog.ShowDialog();
                }
                // Shown after either route, so the direct command and the CSV dialog both report
                // through the shared ICUtility.ErrorMessage.
                if (!string.IsNullOrEmpty(ICUtility.ErrorMessage))
                {
                    MessageBox.Show(ICUtility.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Classifies the file by its first line alone, because every branch of the loop breaks or
        /// returns after one line. A first line starting with "(" gives CHEM, one holding a comma
        /// or semicolon gives CSV, and anything else, an empty line included, gives CPEL. For
        /// example, "(x ...)" is CHEM and "t,p" is CSV. An empty file leaves -1, and a non-ASCII
        /// first line shows a message and also leaves -1.
        /// </summary>
        public void identifyProfileFileType(string lFilePath, ref int lFileType)
        {
            try
            {
                using (StreamReader file = new StreamReader(lFilePath))
                {
                    // The type is reset to -1 once the file opens. If opening throws, the catch
                    // sets the type to -1 as well.
                    lFileType = -1;
                    string line;
                    while ((line = file.ReadLine()) != null)
                    {
                        if (!ICUtility.IsASCII(line))
                        {
                            MessageBox.Show("Please check the file format.");
                            return;
                        }
                        // The "(" test comes first, so a first line such as "(a,b)" counts as CHEM
                        // even though it holds a comma.
                        if (line.Contains("(") && line.IndexOf("(") == 0)
                        {
                            lFileType = (int)ICUtility.ProfileFileType.CHEM;//chem
                            break;
                        }
                        if (line.Contains(",") || line.Contains(";"))
                        {
                            lFileType = (int)ICUtility.ProfileFileType.CSV;// csv
                            break;
                        }
                        //else cpel
                        else
                        {
                            lFileType = (int)ICUtility.ProfileFileType.CPEL;//cpel
                            break;
                        }
                    }
                }
            }
            catch
            {
                lFileType = -1;
            }
        }
        /// <summary>
        /// Reads the chosen file as CHEM without running identifyProfileFileType, so the type is
        /// assumed, not detected.
        /// </summary>
        public void readProfile()
        {
            string buttonOutput = ICUtility.BrowseFile("Select Profile File:");
            if (!string.IsNullOrEmpty(buttonOutput))
            {
                DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICEReadProfileFile.InvokeAndWait(_context.CommandContext, dcr, buttonOutput, (int)ICUtility.ProfileFileType.CHEM);
            }
            return;
        }
        /// <summary>
        /// Fills the two output lists with the names of boundary conditions and injections whose
        /// description text contains the name of any profile that ICUtility links to iFileName for
        /// this operation. Both lists are cleared first, so they hold only this call's result.
        /// Matching is by substring. A name is added once per matching profile, so an entry that
        /// refers to two profiles of the file appears twice.
        /// </summary>
        public void isProfileFileInUse(int iOperation, string iFileName, ref List<string> oBCRefList, ref List<string> oInjectionRefList)
        {
            oBCRefList.Clear();
            oInjectionRefList.Clear();
            List<string> profilesToDel = ICUtility.GetProfileListWithFileName(iFileName, iOperation);
            foreach (string keyName in _nameToBCDescpt.Keys)
            {
                for (int i = 0; i < profilesToDel.Count; i++)
                {
                    if (_nameToBCDescpt[keyName].Contains(profilesToDel[i]))
                    {
                        oBCRefList.Add(keyName);
                    }
                }
            }
            foreach (string keyName in _InjectionForte.Keys)
            {
                for (int i = 0; i < profilesToDel.Count; i++)
                {
                    if (_InjectionForte[keyName].Contains(profilesToDel[i]))
                    {
                        oInjectionRefList.Add(keyName);
                    }
                }
            }
        }
        /// <summary>
        /// The command receives the operation number minus one, so an iOperation of 2 arrives as 1.
        /// </summary>
        public void removeProfileFile(int iOperation, string iFileName)
        {
            DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            ICERemoveProfileFile.InvokeAndWait(_context.CommandContext, dcr, iFileName, iOperation - 1);
        }
        /// <summary>
        /// Works like readProfile, but the file is always read as CPEL.
        /// </summary>
        public void readTransientTable()
        {
            string buttonOutput = ICUtility.BrowseFile("Select Transient Table File:");
            if (!string.IsNullOrEmpty(buttonOutput))
            {
                DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICEReadProfileFile.InvokeAndWait(_context.CommandContext, dcr, buttonOutput, (int)ICUtility.ProfileFileType.CPEL);
            }
            return;
        }
        /// <summary>
        /// An empty path does nothing. Otherwise the path, iProfileName and iColumnName go to the
        /// read command as a CSV profile.
        /// </summary>
        public void readCSVFile(string iFilePath, string iProfileName, List<string> iColumnName)
        {
            string buttonOutput = iFilePath;
            if (!string.IsNullOrEmpty(buttonOutput))
            {
                DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICEReadProfileFile.InvokeAndWait(_context.CommandContext, dcr, buttonOutput, (int)ICUtility.ProfileFileType.CSV, iProfileName, iColumnName);
            }
            return;
        }

        /// <summary>
        /// Runs after BuildTab, which creates both list boxes. Calling it earlier would pass null
        /// boxes.
        /// </summary>
        private void PopulateAllLists()
        {
            PopulateListBox(_initList, _nameToInitSettings);
            PopulateListBox(_bcNSList, _nameToBCDescpt);
        }

        /// <summary>
        /// ICEInitializeSettings runs first so the setup entity has its setting properties before
        /// they are read. Each property is cast to the exact type expected, so a stored value of
        /// another type throws InvalidCastException here. A null property leaves the field null,
        /// which replaces the empty default given at its declaration.
        /// </summary>
        private void Initializedefaults()
        {
            DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            ICEInitializeSettings.InvokeAndWait(_context.CommandContext, dcr);

            _nameToBCDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(this._iceSetupRef, "BoundaryConditionsForte");
            _nameToMonitorDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(this._iceSetupRef, "MonitorSettingsForte");
            _nameToInitSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(this._iceSetupRef, "InitSettingsForte");
            _nameToPatchDescpt = (List<string>)GetEntityPropertyQuery.InvokeAndWait(this._iceSetupRef, "PatchSettings");
            _BasicSettingForte = (string)GetEntityPropertyQuery.InvokeAndWait(this._iceSetupRef, "BasicSettingsForte");
            _InjectionForte = ((Dictionary<string, string>)(GetEntityPropertyQuery.InvokeAndWait(this._iceSetupRef, "InjectionSettingsForte")));
            _SparkForte = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(this._iceSetupRef, "SparkSettingsForte");
        }


        /// <summary>
        /// InitializeBasicsettingPanel must run before InitializePhysicsSettingPanel, because the
        /// combustion group box wraps _basicSettingPanel. In the same way, InitializeReportTab must
        /// build _ReportPanel before the report tab takes it. Tabs appear in the order they are
        /// added: Basic Settings, Boundary Conditions, Initialization, Report.
        /// </summary>
        private void BuildTab()
        {
            _tabGroupBox = new GroupBox();
            _settingsTabControl = new TabControl();
            _settingsTabControl.SelectedTabChanged += new SelectedTabChangedEventDelegate(settingTabControl_SelectedTabChanged);

            Tab physicsTab = new Tab("Basic Settings");
            physicsTab.Name = physicsSettingsTabName;
            InitializeBasicsettingPanel();
            physicsTab.SetControl(InitializePhysicsSettingPanel());
            _settingsTabControl.Tabs.Add(physicsTab);

            Tab boundaryConditionTab = new Tab("Boundary Conditions");
            boundaryConditionTab.Name = bcSettingsTabName;
            boundaryConditionTab.SetControl(InitializeBoundaryConditionSettingPanel());
            _settingsTabControl.Tabs.Add(boundaryConditionTab);

            Tab initializationTab = new Tab("Initialization");
            initializationTab.Name =initializationTabName;
            initializationTab.SetControl(InitializeInitPanel());
            _settingsTabControl.Tabs.Add(initializationTab);

            Tab reportTab = new Tab("Report");
            reportTab.Name = postProcessTabName;
            InitializeReportTab();
            reportTab.SetControl(_ReportPanel);
            _settingsTabControl.Tabs.Add(reportTab);

            _tabGroupBox.SetControl(_settingsTabControl);
        }
        /// <summary>
        /// Five columns of 10, 15, 50, 15 and 10 percent make 100 in all. With the row-then-column
        /// indexing shown in BuildDialog, OK sits in row 0, column 1 and Cancel in row 0, column 3:
        /// the two 15 percent columns, with the wide column between them.
        /// </summary>
        private void BuildOkPanel()
        {
            _OkPanel = new TableLayoutPanel();
            _OkPanel.Columns.Add(TableLayoutSizeType.Percentage, 10);
            _OkPanel.Columns.Add(TableLayoutSizeType.Percentage, 15);
            _OkPanel.Columns.Add(TableLayoutSizeType.Percentage, 50);
            _OkPanel.Columns.Add(TableLayoutSizeType.Percentage, 15);
            _OkPanel.Columns.Add(TableLayoutSizeType.Percentage, 10);

            _OkPanel.Rows.Add(TableLayoutSizeType.Percentage, 100);
            _idToButton["OK"] = GetButton("OK");
            _idToButton["OK"].Click += new EventDelegate(Ok_Click);
            _idToButton["Cancel"] = GetButton("Cancel");
            _idToButton["Cancel"].Click += new EventDelegate(Cancel_Click);

            _OkPanel.Controls.Add(_idToButton["OK"], 0, 1);
            _OkPanel.Controls.Add(_idToButton["Cancel"], 0, 3);
        }
        /// <summary>
        /// CreateBasicSettingDictionary must run first, because it rebuilds _BasicSettingForte from
        /// the current controls. The seven settings are then written to the setup entity one
        /// property at a time. After that the boundary-condition file is saved, the component cell
        /// is set to "UpToDate", and the dialog closes last.
        /// </summary>
        private void Ok_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            CreateBasicSettingDictionary();
            SetEntityPropertyCommand.InvokeAndWait(this._iceSetupRef, "BoundaryConditionsForte", (object)this._nameToBCDescpt);
            SetEntityPropertyCommand.InvokeAndWait(this._iceSetupRef, "MonitorSettingsForte", (object)this._nameToMonitorDescpt);
            SetEntityPropertyCommand.InvokeAndWait(this._iceSetupRef, "BasicSettingsForte", (object)this._BasicSettingForte);
            SetEntityPropertyCommand.InvokeAndWait(this._iceSetupRef, "PatchSettings", (object)this._nameToPatchDescpt);
            SetEntityPropertyCommand.InvokeAndWait(this._iceSetupRef, "InjectionSettingsForte", (object)this._InjectionForte);
            SetEntityPropertyCommand.InvokeAndWait(this._iceSetupRef, "SparkSettingsForte", (object)this._SparkForte);
            SetEntityPropertyCommand.InvokeAndWait(this._iceSetupRef, "InitSettingsForte", (object)this._nameToInitSettings);

            DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            ICESaveBCSettingFile.InvokeAndWait(_context.CommandContext, dcr);
            ICEUpdateComponentCell.InvokeAndWait(_context.CommandContext, dcr, "UpToDate");
            Close();
        }
        /// <summary>
        /// Closes without any SetEntityPropertyCommand call, so this path writes nothing back to
        /// the setup entity.
        /// </summary>
        private void Cancel_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            Close();
        }
        private void settingTabControl_SelectedTabChanged(object sender, Melmedex.UI.Toolkit.SelectedTabChangedEventArgs args)
        {

        }        
        private void DetermineButtonState()
        {

        }
        /// <summary>
        /// The main grid has one column and two rows of 90 and 10 percent. The index pairs (0, 0)
        /// and (1, 0) only fit that grid when the first index is the row, so the tabs fill the top
        /// row and the OK panel the bottom one. The layouts elsewhere in this class read the same
        /// way, row first.
        /// </summary>
        private void BuildDialog()
        {
            _mainPanel = new TableLayoutPanel();

            _mainPanel.Columns.Add(TableLayoutSizeType.Percentage, 100);

            _mainPanel.Rows.Add(TableLayoutSizeType.Percentage, 90);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percentage, 10);


            _mainPanel.Controls.Add(_tabGroupBox, 0, 0);
            _mainPanel.Controls.Add(_OkPanel, 1, 0);

            SetControl(_mainPanel);
        }

        /// <summary>
        /// Two rows of 50 percent each (100 / 2) are added, and the boundary-condition group box
        /// goes in row 0. The size limits keep the panel between 200 by 225 and 300 by 325 (width
        /// by height).
        /// </summary>
        private TableLayoutPanel InitializeBoundaryConditionSettingPanel()
        {
            int rowNum = 2;
            int rowHeight = 100 / rowNum;
            TableLayoutPanel _boundaryConditionLayoutPanel = new TableLayoutPanel();
            Size maxSize = new Size();
            Size minSize = new Size();
            maxSize.Height = 325;
            maxSize.Width = 300;
            minSize.Height = 225;
            minSize.Width = 200;
            _boundaryConditionLayoutPanel.MaximumSize = maxSize;
            _boundaryConditionLayoutPanel.MinimumSize = minSize;
            _boundaryConditionLayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 100);
            for (int rows = 0; rows < rowNum; rows++)
            {
                _boundaryConditionLayoutPanel.Rows.Add(TableLayoutSizeType.Percentage, rowHeight);
            }
            int column = 0, row = 0;
            _tabGroupBoxBoundaryCondition = InitializeBoundaryConGroupBox();
            _boundaryConditionLayoutPanel.Controls.Add(_tabGroupBoxBoundaryCondition, column, row);

            column++;

            return _boundaryConditionLayoutPanel;

        }
        private GroupBox InitializeBoundaryConGroupBox()
        {
            GroupBox _tabGroupBox = new GroupBox(Message.Format("Boundary Conditions", new object[0]));
            _tabGroupBox.SetControl(InitializeBoundaryConditionPanel());
            return _tabGroupBox;
        }
        /// <summary>
        /// Six rows of 16 percent each, because 100 / 6 truncates to 16 and leaves 4 percent
        /// unassigned. The list box starts at row 1 in the 60 percent column. The Create, Edit and
        /// Delete buttons go at (1, 2), (2, 2) and (3, 2), which stacks them down the 20 percent
        /// column beside the list.
        /// </summary>
        private TableLayoutPanel InitializeInjectionPanel()
        {
            int rowNum = 6;
            int rowHeight = 100 / rowNum;
            TableLayoutPanel _bclayoutPanel = new TableLayoutPanel();
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 5);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 60);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 20);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 15);
            for (int rows = 0; rows < rowNum; rows++)
            {
                _bclayoutPanel.Rows.Add(TableLayoutSizeType.Percentage, rowHeight);
            }


            int column = 1, row = 1;

            _injectionpList = new ListBox();
            _injectionpList.IsMultiSelectable = true;
            _bclayoutPanel.Controls.Add(_injectionpList, column, row, 4, 1);
            _idToButton["create_injection"] = GetButton("Create");
            _idToButton["create_injection"].Click += new EventDelegate(createinjection_Click);
            _bclayoutPanel.Controls.Add(_idToButton["create_injection"], column, row + 1);

            column++;
            _idToButton["edit_injection"] = GetButton("Edit");
            _idToButton["edit_injection"].Click += new EventDelegate(editinjection_Click);
            _bclayoutPanel.Controls.Add(_idToButton["edit_injection"], column, row + 1);

            column++;
            _idToButton["remove_inection"] = GetButton("Delete");
            _idToButton["remove_inection"].Click += new EventDelegate(removeinjection_Click);
            _bclayoutPanel.Controls.Add(_idToButton["remove_inection"], column, row + 1);

            _injectionpList.MouseDoubleClick += new MouseEventDelegate(injectionlist_doubleclick);
            return _bclayoutPanel;
        }
        /// <summary>
        /// removefromInjectionList only edits _InjectionForte and does not rebuild the list box.
        /// The selection can therefore be enumerated directly here, unlike in removebc_Click and
        /// removespark_Click.
        /// </summary>
        private void removeinjection_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            foreach (ListBoxItem item in _injectionpList.SelectedItems)
            {
                removefromInjectionList(item.Text);
            }
            return;
        }
        private void injectionlist_doubleclick(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            // Every Edit button and list double-click in this class passes 2 as the first
            // ForteDialog argument, and every Create button passes 1.
            ForteDialog dialog = new ForteDialog(2, (int)ICUtility.CategorY.INJECTION_TOOLS, this);
            dialog.ShowDialog();

        }
        private void editinjection_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            ForteDialog dialog = new ForteDialog(2, (int)ICUtility.CategorY.INJECTION_TOOLS, this);
            dialog.ShowDialog();
        }
        private void createinjection_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ForteDialog dialog = new ForteDialog(1, (int)ICUtility.CategorY.INJECTION_TOOLS, this);
            dialog.ShowDialog();
        }
        public void removefromInjectionList(string key)
        {
            if (_InjectionForte.ContainsKey(key))
            {
                _InjectionForte.Remove(key);
            }
        }
        public int getInjectionCount()
        {
            return _InjectionForte.Count;
        }
        /// <summary>
        /// Applies one shared description to every selected injection while each keeps its own
        /// name, position and axis. paraTargetList ends with 14 ids: the seven names, plus each of
        /// them with "|Parameter" appended. For each selected injection, the stored string is
        /// parsed, only those ids are rebuilt as "k=v;", and the new description is appended. For
        /// example, "name=a;X-Position=1;Mass=2;" with description "Mass=3;" becomes
        /// "name=a;X-Position=1;Mass=3;". The result is always 1.
        /// </summary>
        public int editInjectionListMultiple(string key, string desciption)
        {
            int status = 1;
            List<string> paraTargetList = new List<string>();
            List<string> properList = new List<string>();
            paraTargetList.Add("name");
            paraTargetList.Add("X-Position");
            paraTargetList.Add("Y-Position");
            paraTargetList.Add("Z-Position");
            paraTargetList.Add("X-Axis");
            paraTargetList.Add("Y-Axis");
            paraTargetList.Add("Z-Axis");
            for (int i = 0; i < paraTargetList.Count; i++)
            {
                properList.Add(paraTargetList[i] + "|Parameter");
            }
            for (int i = 0; i < properList.Count; i++)
            {
                paraTargetList.Add(properList[i]);
            }
            for (int i = 0; i < _injectionpList.SelectedItems.Count; i++)
            {
                string name = _injectionpList.SelectedItems[i].Text;
                // Each selected name must be a key of _InjectionForte. This holds while the list
                // box was filled from the dictionary by PopulateListBox.
                string property = _InjectionForte[name];
                Dictionary<string, string> temp = new Dictionary<string, string>();
                _utility.createPropertyDictionaryFromString(property, ref temp, ';', '=');
                string tempStr = "";
                foreach (string key1 in temp.Keys)
                {
                    if (paraTargetList.Contains(key1))
                    {
                        tempStr += key1 + "=" + temp[key1] + ";";
                    }
                }
                _InjectionForte[name] = tempStr + desciption;
            }

            UpdateInjectionRelatedProperties();
            return status;
        }
        /// <summary>
        /// More than one selected item takes the shared-edit path. One item, or none, takes the
        /// rename path, where an empty selection leaves oldKey as the empty string passed to
        /// renameDictionaryKey.
        /// </summary>
        public int editInjectionList(string key, string desciption)
        {
            int status = 0;
            if (_injectionpList.SelectedItems.Count > 1)
            {
                status = editInjectionListMultiple(key, desciption);
            }
            else
            {
                status = editInjectionListSingle(key, desciption);
            }
             return status;
        }
        public bool isMultipleInjectionSelected()
        {
            if (_injectionpList.SelectedItems.Count > 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Renames the selected entry to key and gives it the new description through
        /// renameDictionaryKey, and returns that method's status unchanged. The list and the
        /// default time steps are refreshed afterwards, whatever the status.
        /// </summary>
        public int editInjectionListSingle(string key, string desciption)
        {
            string oldKey = "";
            string oldDescr = "";
            getSelectedInjectionKey(ref oldKey, ref oldDescr);
            int status = _utility.renameDictionaryKey(oldKey, key, desciption, ref _InjectionForte);
            UpdateInjectionRelatedProperties();
            return status;
        }
        /// <summary>
        /// Returns -1 without any change when the name is already taken. Otherwise it stores the
        /// entry, refreshes and returns 1.
        /// </summary>
        public int addInjectionList(string key, string desciption)
        {
            if (_InjectionForte.ContainsKey(key))
            {
                return -1;
            }
            _InjectionForte[key] = desciption;
            UpdateInjectionRelatedProperties();
            return 1;
        }
        /// <summary>
        /// Default time steps are recomputed from the injections only while
        /// ICUtility.getTimeStepChFlag() is false. Once that flag is set, injection edits leave the
        /// time steps alone. The list box is then rebuilt from the dictionary keys.
        /// </summary>
        public void UpdateInjectionRelatedProperties() //refresh
        {

            if (!ICUtility.getTimeStepChFlag())
            {
                DataContainerReference dcr = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICESetDefaultTimeSteps.InvokeAndWait(_context.CommandContext, dcr, _InjectionForte);
            }
            PopulateListBox(_injectionpList, _InjectionForte);
        }
        /// <summary>
        /// Uses only the first selected item. With nothing selected, description becomes empty but
        /// name keeps whatever the caller passed in.
        /// </summary>
        public void getSelectedInjectionKey(ref string name, ref string description)
        {
            description = "";
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _injectionpList.SelectedItems[0].Text;
            description = _InjectionForte[name];
        }
        /// <summary>
        /// value stays empty when either the injection or the property is missing. The description
        /// is parsed again by createPropertyDictionary on every call.
        /// </summary>
        public void getRequiredInjectionProperty(string name, string property, ref string value)
        {
            value = "";
            Dictionary<string, string> temp = new Dictionary<string, string>();
            if (!_InjectionForte.ContainsKey(name))
            {
                return;
            }
            _utility.createPropertyDictionary(name, _InjectionForte, ref temp);
            if (!temp.ContainsKey(property))
            {
                return;
            }
            value = temp[property];
        }
        /// <summary>
        /// Turns each line of the file into one injection entry. The template from
        /// createInjectionFilePropertyDictionary maps each output key either to the word
        /// "Constant", which is copied as the value, or to a marker searched for in the line. A key
        /// whose marker, closing parenthesis or '.' separator is missing is left out of that line's
        /// string.
        /// </summary>
        public void readInjectionList(string iPath)
        {
            if (iPath == "")
            {
                return;
            }
            // There is no catch, so a missing or unreadable file throws to the caller.
            using (System.IO.StreamReader file = new System.IO.StreamReader(iPath))
            {
                string line = "";
                int skipCount = 0;
                while ((line = file.ReadLine()) != null)
                {
                    Dictionary<string, string> attempDict = new Dictionary<string, string>();
                    ICUtility.createInjectionFilePropertyDictionary(ref attempDict);
                    string rString = "";//for creating injection string
                    foreach (string key in attempDict.Keys)
                    {
                        string value = "";
                        if (attempDict[key] == "Constant")
                        {
                            value = attempDict[key];
                        }
                        else
                        {
                            // The value is the text between the first and second '.' of the slice
                            // that runs from the marker up to the next ')'. For a line holding "(M
                            // . 5)" and marker "M", the slice is "M . 5", the split gives "M " and
                            // " 5", and the value is "5".
                            int ipCount = line.IndexOf(attempDict[key]);
                            if (ipCount < 0)
                            {
                                continue;
                            }
                            int ip = line.IndexOf(")", ipCount);
                            if (ip < 0)
                            {
                                continue;
                            }
                            string subString = line.Substring(ipCount, (ip - ipCount));
                            string[] tokensString = subString.Split('.');
                            if (tokensString.Length < 2)
                            {
                                continue;
                            }
                            value = tokensString[1].Trim();
                            // "#t" becomes rosin-rammler. Any other value, such as "#f", becomes
                            // uniform.
                            if (key == "Diameter Distribution")
                            {
                                if (value == "#t")
                                {
                                    value = "rosin-rammler";
                                }
                                else
                                {
                                    value = "uniform";
                                }
                            }
                        }
                        rString += key + "=" + value + ";";
                    }
                    // Names run Imported-inj-0, 1, 2 and so on, skipping names already in use.
                    // With Imported-inj-0 and Imported-inj-1 present, the first line becomes
                    // Imported-inj-2, and the search for the next name starts at 3. Every line
                    // adds an entry, blank lines included.
                    while (_InjectionForte.ContainsKey("Imported-inj-" + skipCount))
                    {
                        skipCount++;
                    }
                    _InjectionForte[("Imported-inj-" + skipCount)] = rString;
                    skipCount++;
                }
            }

        }

        /// <summary>
        /// Eight rows of 12 percent each (100 / 8). The boundary-condition list sits in the 60
        /// percent column and has only an Edit button. The list is filled here and again by
        /// PopulateAllLists, and both fills read _nameToBCDescpt.
        /// </summary>
        private TableLayoutPanel InitializeBoundaryConditionPanel()
        {
            int rowNum = 8;
            int rowHeight = 100 / rowNum;
            TableLayoutPanel _bclayoutPanel = new TableLayoutPanel();
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 5);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 60);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 20);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 15);
            for (int rows = 0; rows < rowNum; rows++)
            {
                _bclayoutPanel.Rows.Add(TableLayoutSizeType.Percentage, rowHeight);
            }
            // ListBox subnets
            List<string> nsname = new List<string>(); 
            _bcNSList = new ListBox();
            _bcNSList.IsMultiSelectable = true;
            int column = 1, row = 1;
            _bclayoutPanel.Controls.Add(_bcNSList, column, row, 6, 1);
            _idToButton["edit_bc"] = GetButton("Edit");
            _idToButton["edit_bc"].Click += new EventDelegate(edidbc_Click);
            _bclayoutPanel.Controls.Add(_idToButton["edit_bc"], column, row + 1);
            column++;
            PopulateListBox(_bcNSList, _nameToBCDescpt);
            _bcNSList.MouseDoubleClick += new MouseEventDelegate(bclist_doubleclick);

            return _bclayoutPanel;
        }
        /// <summary>
        /// Throws KeyNotFoundException if no combo is stored under "bc_type" in _idToCombo.
        /// </summary>
        public ComboBox GetBCTypeCombo()
        {
            return _idToCombo["bc_type"];
        }
        /// <summary>
        /// The names are copied before removal because removefromBCList rebuilds the list box,
        /// which would change SelectedItems while it is being enumerated.
        /// </summary>
        private void removebc_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            List<string> selectedNames = new List<string>();
            foreach (ListBoxItem item in _bcNSList.SelectedItems)
            {
                selectedNames.Add(item.Text);
            }
            foreach (string name in selectedNames)
            {
                removefromBCList(name);
            }
            return;
        }
        private void bclist_doubleclick(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
            }
        }
        private void edidbc_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
           
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            ForteDialog dialog = new ForteDialog(2, (int)ICUtility.CategorY.BOUNDARY_TOOLS, this);
            dialog.ShowDialog();
        }
        private void copybc_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
            }
        }
        private void createbc_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
        }
        /// <summary>
        /// Returns -1 when the name already exists. Returns 1 when the entry was added and the list
        /// rebuilt.
        /// </summary>
        public int addtoBCList(string key, string desciption)
        {
            if (_nameToBCDescpt.ContainsKey(key))
            {
                return -1;
            }
            _nameToBCDescpt[key] = desciption;
            PopulateListBox(_bcNSList, _nameToBCDescpt);
            return 1;
        }
        public void removefromBCList(string key)
        {
            if (_nameToBCDescpt.ContainsKey(key))
            {
                _nameToBCDescpt.Remove(key);
            }
            PopulateListBox(_bcNSList, _nameToBCDescpt);
        }
        /// <summary>
        /// Unlike addtoBCList, this refuses unknown names with -1 and never creates an entry. It
        /// replaces only the description and never renames the key.
        /// </summary>
        public int editBCList(string key, string desciption)
        {
            if (!_nameToBCDescpt.ContainsKey(key))
            {
                return -1;
            }
            _nameToBCDescpt[key] = desciption;
            PopulateListBox(_bcNSList, _nameToBCDescpt);
            return 1;
        }

        /// <summary>
        /// Works like getSelectedInjectionKey: it uses the first selected item and leaves name
        /// untouched when nothing is selected.
        /// </summary>
        public void getSelectedBCKey(ref string name, ref string description)
        {
            description = "";
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _bcNSList.SelectedItems[0].Text;
            description = _nameToBCDescpt[name];
        }

        private void patch_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {

        }

        /// <summary>
        /// rowHeight is computed for two rows, but a single 100 percent row is added. That row
        /// holds the group box that wraps _basicSettingPanel, so InitializeBasicsettingPanel must
        /// have run first.
        /// </summary>
        private TableLayoutPanel InitializePhysicsSettingPanel()
        {
            int rowNum = 2;
            int rowHeight = 100 / rowNum;
            TableLayoutPanel _physicsSettingPanel = new TableLayoutPanel();
            _physicsSettingPanel.Columns.Add(TableLayoutSizeType.Percentage, 100);

            _physicsSettingPanel.Rows.Add(TableLayoutSizeType.Percentage, 100);


            int column = 0, row = 0;
            _grpCombustionModel = InitializeCombustionModelGroupBox();
            _physicsSettingPanel.Controls.Add(_grpCombustionModel, column, row);
            column++;

            return _physicsSettingPanel;
        }
        /// <summary>
        /// Stores the tabs in _idToTab under "Spark" and "Injection" so PopulateChemistryTabs can
        /// find them. Building them also assigns _sparkList, _injectionpList and their button
        /// entries.
        /// </summary>
        private void InitializeChemistryTabs()
        {
            Tab _chemSparkTab = new Tab("Spark");
            _chemSparkTab.SetControl(InitializeSparkPanel());
            _idToTab["Spark"] = _chemSparkTab;
            Tab _chemInjectTab = new Tab("Injection");
            _chemInjectTab.SetControl(InitializeInjectionPanel());
            _idToTab["Injection"] = _chemInjectTab;
        }
        private GroupBox InitializeCombustionModelGroupBox()
        {
            GroupBox _grpCombustionModel = new GroupBox(Message.Format("", new object[0]));
            _grpCombustionModel.SetControl(_basicSettingPanel);
            return _grpCombustionModel;
        }
        /// <summary>
        /// Needs InitializeChemistryTabs to have run and _chemistryTabControl to be set. It clears
        /// the control, then adds Injection before Spark.
        /// </summary>
        private void PopulateChemistryTabs()
        {
            _chemistryTabControl.Tabs.Clear();
            _chemistryTabControl.Tabs.Add(_idToTab["Injection"]);
            _chemistryTabControl.Tabs.Add(_idToTab["Spark"]);
        }
        /// <summary>
        /// Rebuilds the species-model choices from the engine type. "CI Engine" offers Laminar
        /// Finite Rate and Diesel Unsteady Flamelet, any other text offers Laminar Finite Rate and
        /// Partial Premixed, and the first choice is selected. Both combos must already be in
        /// _idToCombo.
        /// </summary>
        private void PopulateCombustionModelList()
        {
            _idToCombo["Species Model"].Clear();

            if (_idToCombo["Engine Type"].Text == "CI Engine")
            {
                _idToCombo["Species Model"].AddItem("Laminar Finite Rate"); // laminar finite rate
                _idToCombo["Species Model"].AddItem("Diesel Unsteady Flamelet"); // diesel unsteady flamelet
            }
            else
            {
                _idToCombo["Species Model"].AddItem("Laminar Finite Rate");
                _idToCombo["Species Model"].AddItem("Partial Premixed");
            }
            _idToCombo["Species Model"].SelectedIndex = 0;
        }
        /// <summary>
        /// Outside the ENGINE solution type, the group is still built but hidden. Building it calls
        /// InitializeSparkPanel, which assigns _sparkList, so the spark handlers act on whichever
        /// spark panel was built most recently.
        /// </summary>
        private GroupBox InitializeSparkGroupBox()
        {
            GroupBox _grpSpark = new GroupBox(Message.Format("Sparks", new object[0]));
            if (ICUtility.getsolutionType() != (int)ICUtility.ProbleM.ENGINE)
            {
                _grpSpark.Visible = false;
            }
            _grpSpark.SetControl(InitializeSparkPanel());
            return _grpSpark;
        }
        /// <summary>
        /// Same layout as the injection panel: six rows of 16 percent, the list in the 60 percent
        /// column, and Create, Edit and Delete stacked in the 20 percent column.
        /// </summary>
        private TableLayoutPanel InitializeSparkPanel()
        {
            int rowNum = 6;
            int rowHeight = 100 / rowNum;
            TableLayoutPanel _bclayoutPanel = new TableLayoutPanel();
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 5);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 60);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 20);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 15);
            for (int rows = 0; rows < rowNum; rows++)
            {
                _bclayoutPanel.Rows.Add(TableLayoutSizeType.Percentage, rowHeight);
            }
            int column = 1, row = 1;

            _sparkList = new ListBox();
            _sparkList.IsMultiSelectable = true;
            _bclayoutPanel.Controls.Add(_sparkList, column, row, 4, 1);
            _idToButton["create_spark"] = GetButton("Create");
            _idToButton["create_spark"].Click += new EventDelegate(createspark_Click);
            _bclayoutPanel.Controls.Add(_idToButton["create_spark"], column, row + 1);

            column++;
            _idToButton["edit_spark"] = GetButton("Edit");
            _idToButton["edit_spark"].Click += new EventDelegate(editspark_Click);
            _bclayoutPanel.Controls.Add(_idToButton["edit_spark"], column, row + 1);

            column++;
            _idToButton["remove_spark"] = GetButton("Delete");
            _idToButton["remove_spark"].Click += new EventDelegate(removespark_Click);
            _bclayoutPanel.Controls.Add(_idToButton["remove_spark"], column, row + 1);

            _sparkList.MouseDoubleClick += new MouseEventDelegate(sparklist_doubleclick);
            return _bclayoutPanel;
        }
        /// <summary>
        /// As in removebc_Click, the names are copied first because removefromsparkList rebuilds
        /// the list box.
        /// </summary>
        private void removespark_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            List<string> selectedNames = new List<string>();
            foreach (ListBoxItem item in _sparkList.SelectedItems)
            {
                selectedNames.Add(item.Text);
            }
            foreach (string name in selectedNames)
            {
                removefromsparkList(name);
            }
            return;
        }
        private void sparklist_doubleclick(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            ForteDialog dialog = new ForteDialog(2, (int)ICUtility.CategorY.SPARK_TOOLS, this);
            dialog.ShowDialog();

        }
        private void copyspark_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
            }
        }
        private void editspark_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            ForteDialog dialog = new ForteDialog(2, (int)ICUtility.CategorY.SPARK_TOOLS, this);
            dialog.ShowDialog();

        }
        private void createspark_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ForteDialog dialog = new ForteDialog(1, (int)ICUtility.CategorY.SPARK_TOOLS, this);
            dialog.ShowDialog();
        }
        public void removefromsparkList(string key)
        {
            if (_SparkForte.ContainsKey(key))
            {
                _SparkForte.Remove(key);
            }
            UpdateSparkRelatedProperties();
        }
        public int getSparkCount()
        {
            return _SparkForte.Count;
        }
        /// <summary>
        /// Always works on the first selected spark, even when several are selected. It renames
        /// that spark to key and gives it the new description.
        /// </summary>
        public int editSparkList(string key, string desciption)
        {
            string oldKey = "";
            string oldDescr = "";
            getSelectedSparkKey(ref oldKey, ref oldDescr);
            int status = _utility.renameDictionaryKey(oldKey, key, desciption, ref _SparkForte);
            UpdateSparkRelatedProperties();
            return status;
        }
        public int addSparkList(string key, string desciption)
        {
            if (_SparkForte.ContainsKey(key))
            {
                return -1;
            }
            _SparkForte[key] = desciption;
            UpdateSparkRelatedProperties();
            return 1;
        }
        public void UpdateSparkRelatedProperties()
        {
            PopulateListBox(_sparkList, _SparkForte);
        }
        public void getSelectedSparkKey(ref string name, ref string description)
        {
            description = "";
            if (_sparkList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _sparkList.SelectedItems[0].Text;
            description = _SparkForte[name];
        }
        //--------init panel
        private TableLayoutPanel InitializeInitPanel()
        {
            // Eight rows of 12 percent each. The list uses the 40 percent column, and only an Edit
            // button is offered.
            int rowNum = 8;
            int rowHeight = 100 / rowNum;
            TableLayoutPanel _bclayoutPanel = new TableLayoutPanel();
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 5);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 40);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 20);
            _bclayoutPanel.Columns.Add(TableLayoutSizeType.Percentage, 35);
            for (int rows = 0; rows < rowNum; rows++)
            {
                _bclayoutPanel.Rows.Add(TableLayoutSizeType.Percentage, rowHeight);
            }
            int column = 1, row = 1;
            _initList = new ListBox();
            _initList.IsMultiSelectable = true;
            _bclayoutPanel.Controls.Add(_initList, column, row, 3, 1);
            _idToButton["edit_spark"] = GetButton("Edit");
            _idToButton["edit_spark"].Click += new EventDelegate(editinit_Click);
            _bclayoutPanel.Controls.Add(_idToButton["edit_spark"], column, row + 1);

            column++;
            _initList.MouseDoubleClick += new MouseEventDelegate(initlist_doubleclick);
            return _bclayoutPanel;
        }
        private void initlist_doubleclick(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_initList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
           
            ForteDialog dialog = new ForteDialog(2, (int)ICUtility.CategorY.INIT_TOOLS, this);
            dialog.ShowDialog();

        }
        private void editinit_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_initList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            ForteDialog dialog = new ForteDialog(2, (int)ICUtility.CategorY.INIT_TOOLS, this);
            dialog.ShowDialog();

        }
       
        public void UpdateInitRelatedProperties()
        {
            PopulateListBox(_initList, _nameToInitSettings);
        }
        public void getSelectedInitKey(ref string name, ref string description)
        {
            description = "";
            if (_initList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _initList.SelectedItems[0].Text;
            description = _nameToInitSettings[name];
        }
        /// <summary>
        /// Adds or overwrites with no duplicate check and always returns 1. The list box is
        /// refilled only through UpdateInitRelatedProperties.
        /// </summary>
        public int editInitList(string key, string desciption)
        {
            _nameToInitSettings[key] = desciption;
            return 1;
        }
        private void startAngle_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            Angle_Type_Changed("start_angle");
        }
        private void endAngle_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            Angle_Type_Changed("number_of_ca_to_run");
        }

        /// <summary>
        /// type is the property id, and its combo is stored under the id plus "_type". Choosing
        /// "Specified Angle" lets the user type the angle. Any other choice is a valve event, so
        /// the text box is locked and shows that event's angle: choosing "A open" with 30 stored
        /// under that key writes "30".
        /// </summary>
        private void Angle_Type_Changed(string type)
        {
            string angle_type_fld = type + "_type";
            if (_idToCombo[angle_type_fld].Text == "Specified Angle")
            {
                _idToText[type].Enabled = true;
            }
            else
            {
                _idToText[type].Enabled = false;
                _idToText[type].Text = _listOfOpenClose[_idToCombo[angle_type_fld].Text].ToString();
            }
        }
        /// <summary>
        /// Every basic property gets a label and a numeric text box registered as its input
        /// control. The angle-type combos are added only when at least one valve has a positive
        /// open or close angle. Otherwise start_angle and number_of_ca_to_run keep just their text
        /// boxes, and PopulateBasicsettingPanel lays them out without a combo.
        /// </summary>
        private void InitializeBasicsettingControls()
        {
            List<string> basicSettingProper = ForteSetup.BasicSettingsProperties();
            string iKey;
            for (int i = 0; i < basicSettingProper.Count; i++)
            {
                _idToLabel[basicSettingProper[i]] = _utility.GetLabelForte(basicSettingProper[i]);
            }
            for (int i = 0; i < basicSettingProper.Count; i++)
            {
                _idToText[basicSettingProper[i]] = _utility.GetTextBox("", true);
                _idToInputControl[basicSettingProper[i]] = _idToText[basicSettingProper[i]];
            }

            Dictionary<string, double> openAngles = new Dictionary<string, double>();
            Dictionary<string, double> closeAngles = new Dictionary<string, double>();
            List<string> valve_angle = new List<string>();

            ICUtility.getValveAngles(ref openAngles, ref closeAngles);

            bool valveFound = false;
            // closeAngles must hold every key of openAngles, or this lookup throws.
            foreach (string key in openAngles.Keys)
            {
                if (openAngles[key] > 0 || closeAngles[key] > 0)
                {
                    valveFound = true;
                    break;
                }
            }

            if (valveFound)
            {
                foreach (string key in openAngles.Keys)
                {
                    // Drops the first and last character of the valve key, so "(A)" yields "A
                    // open" and "A close". A key shorter than two characters makes Substring
                    // throw.
                    string modKey = key.Substring(1, (key.Length - 2));
                    _listOfOpenClose[modKey + " open"] = openAngles[key];
                    _listOfOpenClose[modKey + " close"] = closeAngles[key];
                }

                foreach (string key in _listOfOpenClose.Keys)
                {
                    valve_angle.Add(key);
                }

                // "Specified Angle" is appended last, after all open and close entries. It is the
                // value Angle_Type_Changed checks before it enables typing.
                valve_angle.Add("Specified Angle");

                iKey = "start_angle_type";
                _idToCombo[iKey] = _utility.GetCombo(valve_angle, 0);
                _idToCombo[iKey].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(startAngle_Changed);
                _idToInputControl[iKey] = _idToCombo[iKey];

                iKey = "number_of_ca_to_run_type";
                _idToCombo[iKey] = _utility.GetCombo(valve_angle, 0);
                _idToCombo[iKey].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(endAngle_Changed);
                _idToInputControl[iKey] = _idToCombo[iKey];
            }
        }
        /// <summary>
        /// The controls are created before RefreshBasicSetting so the stored values have somewhere
        /// to go. They are also created before PopulateBasicsettingPanel so the layout can place
        /// them.
        /// </summary>
        private void InitializeBasicsettingPanel()
        {
            InitializeBasicsettingControls();
            _basicSettingPanel = new TableLayoutPanel();
            RefreshBasicSetting();
            PopulateBasicsettingPanel();

        }
        /// <summary>
        /// RefreshBasicSetting runs again here because the report controls did not exist during the
        /// first call. The stored string holds basic and report keys together, so this second pass
        /// sets the report values and writes the same basic values again.
        /// </summary>
        private void InitializeReportTab()
        {
            InitializeReportControls();
            _ReportPanel = new TableLayoutPanel();
            RefreshBasicSetting();
            PopulateReportPanel();
        }
        /// <summary>
        /// Runs on each text change. A value that is not an integer, such as an empty box or "2.5",
        /// shows a message and resets the box to "1". An integer below 1, such as "0", does the
        /// same.
        /// </summary>
        private void solution_load_frequency(object sender, TextBoxTextChangedEventArgs args)
        {
            string value = _idToText["solution_load_frequency"].Text;
            int number;
            if (int.TryParse(value, out number))
            {
                if (number < 1)
                {
                    MessageBox.Show(ForteSetup.GetDisplayString("solution_load_frequency") + " value should be greater than 0.");
                    _idToText["solution_load_frequency"].Text = "1";
                    return;
                }
            }
            else
            {
                MessageBox.Show(ForteSetup.GetDisplayString("solution_load_frequency") + " should be an integer.");
                _idToText["solution_load_frequency"].Text = "1";
                return;
            }
        }
        /// <summary>
        /// report_type and solution_load_parametric are combos, and solution_load_frequency is a
        /// text box validated on every change. Each one is registered in _idToInputControl, so the
        /// flatten and refresh steps treat them like basic settings. A label is made for every
        /// report property.
        /// </summary>
        private void InitializeReportControls()
        {
            List<string> basicSettingProper = ForteSetup.ReportProperties();
            for (int i = 0; i < basicSettingProper.Count; i++)
            {
                _idToLabel[basicSettingProper[i]] = _utility.GetLabelForte(basicSettingProper[i]);
            }
            List<string> temp = new List<string>();
            temp.Add("Complete (Charts & Images)");
            temp.Add("Quick (Charts only)");
            string iKey = "report_type";
            _idToCombo[iKey] = _utility.GetCombo(temp, 0);
            _idToInputControl[iKey] = _idToCombo[iKey];
            string key = "solution_load_frequency";
            TextBox temp_text = new TextBox(key);
            temp_text.TextChanged += new TextBoxTextChangedEventDelegate(solution_load_frequency);
            _idToText[key] = temp_text;
            _idToInputControl[key] = temp_text;
            temp.Clear();
            temp.Add("No");
            temp.Add("Yes");
            iKey = "solution_load_parametric";
            _idToCombo[iKey] = _utility.GetCombo(temp, 0);
            _idToInputControl[iKey] = _idToCombo[iKey];
        }
        /// <summary>
        /// Clearing rows and columns first lets the method run again on the same panel. It adds
        /// nine rows (nRows + 1) of 11 percent each (100 / 9). Property i goes in row i + 1, so at
        /// most eight properties fit, in rows 1 to 8.
        /// </summary>
        private void PopulateReportPanel()
        {
            _ReportPanel.Rows.Clear();
            _ReportPanel.Columns.Clear();
            int nRows = 8;
            int rHeight = 100 / (nRows + 1);
            Size maxSize = new Size();
            Size minSize = new Size();
            maxSize.Height = 325;
            maxSize.Width = 400;
            minSize.Height = 225;
            minSize.Width = 200;
            _ReportPanel.MaximumSize = maxSize;
            _ReportPanel.MinimumSize = minSize;
            _ReportPanel.Columns.Add(TableLayoutSizeType.Percentage, 1);
            _ReportPanel.Columns.Add(TableLayoutSizeType.Percentage, 40);
            _ReportPanel.Columns.Add(TableLayoutSizeType.Percentage, 48);
            _ReportPanel.Columns.Add(TableLayoutSizeType.Percentage, 10);
            _ReportPanel.Columns.Add(TableLayoutSizeType.Percentage, 1);
            int row = 1;
            List<string> basicproper = new List<string>();
            basicproper = ForteSetup.ReportProperties();
            for (int rows = 0; rows <= nRows; rows++)
            {
                _ReportPanel.Rows.Add(TableLayoutSizeType.Percentage, rHeight);
            }
            for (int i = 0; i < basicproper.Count; i++)
            {
                // The label goes at (i + 1, 1), the 40 percent column. The control goes at (i + 1,
                // 2), the 48 percent column.
                _ReportPanel.Controls.Add(_idToLabel[basicproper[i]], i + 1, row);
                _ReportPanel.Controls.Add(_idToInputControl[basicproper[i]], (i + 1), row + 1);
            }
        }
        /// <summary>
        /// Same nine-row grid as the report panel, with columns of 1, 40, 34, 24 and 1 percent. A
        /// property with a "_type" combo puts the combo in the 34 percent column and its text box
        /// in the 24 percent column of the same row. Other properties use only the 34 percent
        /// column.
        /// </summary>
        private void PopulateBasicsettingPanel()
        {
            _basicSettingPanel.Rows.Clear();
            _basicSettingPanel.Columns.Clear();
            int nRows = 8;
            int rHeight = 100 / (nRows + 1);
            Size maxSize = new Size();
            Size minSize = new Size();
            maxSize.Height = 325;
            maxSize.Width = 400;
            minSize.Height = 225;
            minSize.Width = 200;
            _basicSettingPanel.MaximumSize = maxSize;
            _basicSettingPanel.MinimumSize = minSize;
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percentage, 1);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percentage, 40);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percentage, 34);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percentage, 24);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percentage, 1);
            int row = 1;
            List<string> basicproper = new List<string>();
            basicproper = ForteSetup.BasicSettingsProperties();
            for(int rows = 0; rows <= nRows; rows++)
            {
                _basicSettingPanel.Rows.Add(TableLayoutSizeType.Percentage, rHeight);
            }
            for (int i = 0; i < basicproper.Count; i++)
            {
                _basicSettingPanel.Controls.Add(_idToLabel[basicproper[i]], i + 1, row);
                // _idToCombo and _idToInputControl hold the type combo under the same key, so
                // checking one and reading the other stays consistent.
                if (_idToCombo.ContainsKey(basicproper[i] + "_type"))
                {
                    _basicSettingPanel.Controls.Add(_idToInputControl[basicproper[i] + "_type"], (i + 1), row + 1);
                    _basicSettingPanel.Controls.Add(_idToInputControl[basicproper[i]], (i + 1), row + 2);
                }
                else
                {
                    _basicSettingPanel.Controls.Add(_idToInputControl[basicproper[i]], (i + 1), row + 1);
                }

            }


        }
        /// <summary>
        /// Parses _BasicSettingForte and pushes each value into the control registered under its
        /// key. Text boxes get the text, and combos get a selection through
        /// ICUtility.setSelectedValue. Keys with no registered control yet are skipped, and a
        /// stored "start_angle_type" entry restores the angle-type combo through the first branch.
        /// </summary>
        private void RefreshBasicSetting()
        {
            if (_BasicSettingForte == "")
            {
                return;
            }
            Dictionary<string, string> temp = new Dictionary<string, string>();
            _utility.createPropertyDictionaryFromString(_BasicSettingForte, ref temp, ';', '=');
            foreach (string key in temp.Keys)
            {
                if (_idToInputControl.ContainsKey(key))
                {
                    Control someControl = _idToInputControl[key];
                    if (someControl is TextBox)
                    {
                        TextBox textBox = (TextBox)someControl;
                        textBox.Text = temp[key];
                    }
                    else if (someControl is ComboBox)
                    {
                        ComboBox comboBox = (ComboBox)someControl;
                        ICUtility.setSelectedValue(someControl, temp[key]);
                    }
                }
                if (_idToInputControl.ContainsKey(key + "_type"))
                {
                    Control someControl = _idToInputControl[key];
                    if (someControl is ComboBox)
                    {
                        ComboBox comboBox = (ComboBox)someControl;
                        ICUtility.setSelectedValue(someControl, temp[key]);
                    }
                }
            }
        }
        /// <summary>
        /// Two columns, Name at width 100 and Description at width 800, sorted descending, with
        /// several rows selectable.
        /// </summary>
        private ListView GetZoneListView()
        {
            ListView _zoneView = new ListView();
            _zoneView.IsMultiSelectable = true;
            _zoneView.AreColumnsReorderable = true;
            _zoneView.IsHeaderClickable = true;
            _zoneView.Sorting = SortOrder.Descending;
            _utility.AddListViewColumnHeader(_zoneView, "Name", HorizontalAlignment.Left, 100);
            _utility.AddListViewColumnHeader(_zoneView, "Description", HorizontalAlignment.Left, 800);
            return _zoneView;
        }
        /// <summary>
        /// The items are the dictionary keys only. Descriptions stay in the dictionary and are
        /// looked up later by item text, so list text and keys must match exactly.
        /// </summary>
        public void PopulateListBox(ListBox iBox, Dictionary<string, string> iData)
        {
            iBox.Items.Clear();
            foreach (string str in iData.Keys)
            {
                iBox.Items.Add(str);
            }
        }
        /// <summary>
        /// Each row shows the key, and the description is added as two sub-items. The range add is
        /// skipped for an empty dictionary, which leaves the view cleared.
        /// </summary>
        public void PopulateListVeiw(ListView iView, Dictionary<string, string> iData)
        {
            iView.Items.Clear();
            ListViewItem[] items = new ListViewItem[iData.Count];
            int counter = 0;
            foreach (string str in iData.Keys)
            {
                ListViewItem it = new ListViewItem(str);
                it.SubItems.Add(iData[str]);
                it.SubItems.Add(iData[str]);
                items[counter] = it;
                counter++;
            }
            if (items.Length > 0)
            {
                iView.Items.AddRange(items);
            }

        }
        /// <summary>
        /// Returns a new list of injection names, so callers can change it without touching
        /// _InjectionForte.
        /// </summary>
        public List<string> GetInjectionList()
        {
            List<string> liquidOnlyzones = new List<string>();
            foreach (string eachInj in _InjectionForte.Keys)
            {
               liquidOnlyzones.Add(eachInj);
            }
            return liquidOnlyzones;
        }
        /// <summary>
        /// Two 50-unit columns, the second auto-sized, over one absolute row of 100.
        /// </summary>
        private TableLayoutPanel GetLabelComboLayout()
        {
            TableLayoutPanel _layout = new TableLayoutPanel();
            _layout.Columns.Add(TableLayoutSizeType.Percentage, 50);
            _layout.Columns.Add(TableLayoutSizeType.Auto, 50);
            _layout.Rows.Add(TableLayoutSizeType.Absolute, 100);
            return _layout;
        }
        /// <summary>
        /// Flattens the basic and report controls into _BasicSettingForte, the reverse of
        /// RefreshBasicSetting. Each property id must be in _idToInputControl, or the lookup throws
        /// KeyNotFoundException. Text boxes and combos both contribute their Text, and a property
        /// with an angle-type combo also stores "&lt;id&gt;_type". A start angle typed as 10 with
        /// "Specified Angle" chosen therefore gives start_angle=10 and start_angle_type=Specified
        /// Angle.
        /// </summary>
        private void CreateBasicSettingDictionary()
        {
            Dictionary<string, string> temp = new Dictionary<string, string>();
            List<string> basicSettingProper = ForteSetup.BasicSettingsProperties();
            List<string> reportSettingProper = ForteSetup.ReportProperties();
            basicSettingProper.AddRange(reportSettingProper);
            for (int i = 0; i < basicSettingProper.Count; i++)
            {
                Control someControl = _idToInputControl[basicSettingProper[i]];
                if (someControl is TextBox)
                {

                    TextBox textBox = (TextBox)someControl;
                    temp[(basicSettingProper[i])] = textBox.Text;

                }
                else if (someControl is ComboBox)
                {
                    ICEComboBox comboBox = (ICEComboBox)someControl;                 
                    temp[(basicSettingProper[i])] = comboBox.Text;
                }
                if(_idToCombo.ContainsKey(basicSettingProper[i] + "_type"))
                {
                    temp[(basicSettingProper[i] + "_type")] = _idToCombo[(basicSettingProper[i] + "_type")].Text;
                }

            }
            // Entries are joined with ';' between them and '=' inside each, the same separators
            // RefreshBasicSetting splits on.
            _BasicSettingForte = _utility.GetPopertyStringFrmDictionary(temp, ';', '=');
        }
        public Label GetLabel(string lMsg)
        {
            return _utility.GetLabel(lMsg);
        }

        /// <summary>
        /// iType defaults to the LABEL member of ICUtility.LabelT and is passed through unchanged.
        /// </summary>
        public ICEComboBox GetCombo(List<string> listComboEntities, int iType = (int)ICUtility.LabelT.LABEL)
        {
            return _utility.GetCombo(listComboEntities, iType);
        }
        public Melmedex.UI.Toolkit.TextBox GetTextBox(string lMsg, bool iNumeric = false)
        {
            return _utility.GetTextBox(lMsg, iNumeric);
        }
        public Button GetButton(string lMsg)
        {
            return _utility.GetButton(lMsg);
        }
        /// <summary>
        /// Only the initial checked state is set here.
        /// </summary>
        public Melmedex.UI.Toolkit.RadioButton GetRadioButton(bool Value)
        {
            Melmedex.UI.Toolkit.RadioButton _createPdfRadioBtn = new Melmedex.UI.Toolkit.RadioButton();
            _createPdfRadioBtn.IsChecked = Value;
            return _createPdfRadioBtn;
        }
    }

    
}
