/*
 * Edits the ICE solver settings of the container selected in the project schematic view. The
 * constructor loads eleven properties of the setup entity into in-memory dictionaries, and BuildUI
 * turns them into a tabbed editor whose controls are registered by property name in the _idTo
 * maps. Ok_Click copies the control values back into the dictionaries, validates them, writes
 * every property to the entity and then saves the settings file. Child dialogs for boundary
 * conditions, monitors, images, injections, sparks and patches are built with this dialog, whose
 * public add, edit, remove and get methods change or read the dictionaries and repopulate the
 * lists. Injection, spark and species changes run refresh chains that keep these in step:
 * post-plane images, default time steps, the summary chart, the flamelet count and the equation
 * events.
 */
using System;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melviren.SceneGraph.View;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using System.IO;
using Melmedex.ICEngine.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.ICEngine.Charts;
using Melmedex.UI.Views;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.ICEngine.GUI
{
    public class BCSettingDialog : Dialog
    {

        /// <summary>
        /// Values given to Tab.Name for the seven top-level tabs. The visible captions come from
        /// the Tab constructor in BuildTab, and nothing in this class looks a tab up by these
        /// names.
        /// </summary>
        const string basicSettingTabName = "basicSettingTabName";
        const string bcSettingsTabName = "bcSettingsTabName";
        const string monitorDefTabeName = "monitorDefTabeName";
        const string postProcessTabName = "preProcessTabName";
        const string physicsSettingsTabName = "physicsSettingsTabName";
        const string initializationTabName = "initializationTabName";
        const string solutionControlTabName = "solutionControlTabName";

        /// <summary>
        /// Setup entity behind every GetEntityPropertyQuery read and SetEntityPropertyCommand write
        /// in this dialog. It is the first ICESetupData reference in the selected container.
        /// </summary>
        private DataReference _iceSetupRef;
        /// <summary>
        /// First ICEData reference inside the ICE component container found for the selected
        /// system.
        /// </summary>
        private DataReference _iceDataRef;

        /// <summary>
        /// Context passed to the constructor. Methods use it for the command context and to find
        /// the container currently selected in the project schematic view.
        /// </summary>
        GuiOperationContext _context = null;

        private TableLayoutPanel _mainPanel;
        private GroupBox _tabGroupBox;
        private TabControl _settingsTabControl;
        private TabControl _chemistryTabControl;
        private TabControl _solutionControlTab;
        private TableLayoutPanel _OkPanel;
        /// <summary>
        /// Initialization tab nesting: this scroll area holds _initiUserControl, which holds
        /// _initilizationPropertyPanel, the table that PopulateInitializationPropertiesPanel clears
        /// and rebuilds.
        /// </summary>
        private ScrollArea _initialiZationPanel;
        private UserControl _initiUserControl;
        private TableLayoutPanel _initilizationPropertyPanel;
        private GroupBox _tabGroupBoxBoundaryCondition;
        private GroupBox _grpCombustionModel;
        private ListView _monitorList;
        private ListBox _injectionpList;
        private ListBox _sparkList;
        private ListView _bcNSList;
        private ListView _postPlaneImageList;
        /// <summary>
        /// Chemistry sub-tab panels. They are created once in InitializeChemistryTabs and shown or
        /// hidden by PopulateChemistryTabs, and SaveSpeciesModelProperties asks each one to write
        /// its entries into the species settings.
        /// </summary>
        private ChemistryDialog _premixPanel;
        private ChemistryDialog _materialPanel;
        private ChemistryDialog _flameleteParamPanel;
        private ChemistryDialog _inertModelPanel;
        private ChemistryDialog _pollutantPanel;
        private BoundarySpeciesDialog _boundarySpeciesPanel;
        private TableLayoutPanel _basicSettingPanel;
        private TableLayoutPanel _adaptiveTSPanel;
        private GridView _gridViewSave;
        private GridView _gridViewEqn;
        /// <summary>
        /// Summary chart and the scene view it is bound to. Both are made in
        /// InitializeSolutionSummaryPanel and released in Panel_Closed.
        /// </summary>
        private SummaryChart _summarryChart;
        private SceneGraphView _summaryView;
        /// <summary>
        /// Check list of curve names. Each checked name is attached to the chart curve of the same
        /// name by CreatesSummaryCharts.
        /// </summary>
        private CheckedListBox _summChkList;

        /// <summary>
        /// Initial dialog size, applied in InitializeWidgets.
        /// </summary>
        private int initWidth = 600;
        private int initHeight = 650;


        /// <summary>
        /// Shared helper that builds labels, combos, text boxes and buttons and reads property
        /// values out of description strings.
        /// </summary>
        UtilityClass _utility = new UtilityClass();

        /// <summary>
        /// Working copies of the setup entity's properties. For the list-type ones (boundary
        /// conditions, monitors, post-plane images, injections and sparks), the key is the item
        /// name shown in the list and the value is its description string. For basic,
        /// initialization and solution-control settings, the key is a property name. Edits change
        /// only these copies until Ok_Click writes them back.
        /// </summary>
        private Dictionary<string, string> _nameToBCDescpt = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToMonitorDescpt = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToPostPlaneImageDescpt = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToInjectionDescpt = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToSparkDescpt = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToBasicSettingDescpt = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToInitSettings = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToSpciesData = new Dictionary<string, string>();
        private Dictionary<string, string> _nameToSolutionControl = new Dictionary<string, string>();
        /// <summary>
        /// Patch entries, read and replaced as a whole through GetPatchList and SetPatchList.
        /// </summary>
        private List<string> _nameToPatchDescpt = new List<string>();
        private Dictionary<string, string> _nameToSpciesDescpt = new Dictionary<string, string>();
        /// <summary>
        /// Controls registered by id, which is mostly the property name used in the settings
        /// dictionaries, so that layout, save and refresh code can find the same control by name.
        /// </summary>
        private Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        private Dictionary<string, CheckBox> _idToCheckBox = new Dictionary<string, CheckBox>();
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        private Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        private Dictionary<string, Tab> _idToTab = new Dictionary<string, Tab>();
        private Dictionary<string, Control> _idToInjectionControl = new Dictionary<string, Control>();
        /// <summary>
        /// One entry per editable property, pointing at the text box or combo that holds it. Save
        /// and refresh code can then read or set values without knowing the control type.
        /// </summary>
        private Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        /// <summary>
        /// Cache of equation-event rows taken from the grid just before each rebuild in
        /// PopulateEqationList. It is read back only while ICUtility's equation-changed flag is
        /// set.
        /// </summary>
        private Dictionary<string, string> _tempEqnEventDictionary = new Dictionary<string, string>();
        private List<ListBox> _postPlaneLists = new List<ListBox>();
        /// <summary>
        /// Right-click menu for the save-case grid, with the items Insert Row Below, Insert Row
        /// Above and Delete Row.
        /// </summary>
        private ContextMenu _rightclickMenu = new ContextMenu();
        /// <summary>
        /// Check boxes that mark a basic setting as a parameter. The flag is stored under the
        /// property name with '|Parameter' appended.
        /// </summary>
        private Dictionary<string, CheckBox> _idToParaCheckBox = new Dictionary<string, CheckBox>();
        private Dictionary<string, MenuItem> _idToMenuItem = new Dictionary<string, MenuItem>();

        /// <summary>
        /// Resolves the selected container, its setup entity and the ICE data entity, loads the
        /// working copy of every setting property, hooks the close handler and builds the UI. The
        /// selection must be a container holding at least one ICESetupData reference, because
        /// indexing [0] on an empty result throws.
        /// </summary>
        public BCSettingDialog(GuiOperationContext context)
        {
               
            _context = context;
            ICUtility.setUnitMaps();
            // The selected container is looked up again by many methods instead of being stored,
            // so each command targets the selection current at the time of its call.
            DataContainerReference containerRef = context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            DataReference systemRef = Addin.GetSystemReferenceFromContainerReference(_context.CommandContext, containerRef);
            DataContainerReference iceContainerRef = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(systemRef, "ICE");
            
            // The read lock is held only while the reference list is fetched, and it is released
            // when the using block ends.
            using (((IReadLockContainer)_context.CommandContext).ContainerReadLock(containerRef))
            {
                _iceSetupRef = context.CommandContext.Project.GetDataReferencesByType(containerRef, "ICESetupData")[0];
               

            }
            // Same pattern for the ICE component container, which the schematic query found from
            // the system reference.
            using(((IReadLockContainer)context.CommandContext).ContainerReadLock(iceContainerRef))
            {
                _iceDataRef = context.Project.GetDataReferencesByType(iceContainerRef, "ICEData")[0];
            }
            // Each property is cast to its concrete collection type, so a property holding another
            // type throws InvalidCastException here. Initializedefaults reads all eleven again
            // after running its initialize command.
            _nameToBCDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "BoundaryConditions");
            _nameToMonitorDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "MonitorSettings");
            _nameToPostPlaneImageDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "PostPlaneImages");
            _nameToInjectionDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "Injections");
            _nameToSparkDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "Sparks");
            _nameToBasicSettingDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "BasicSettings");
            _nameToPatchDescpt = (List<string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "PatchSettings");
            _nameToSpciesDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SpeciesModelSettings");
            _nameToSpciesData = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SpciesData");
            _nameToInitSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "InitSettings");
            _nameToSolutionControl = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SolutionControl");
            ICUtility.GetNSList(1);
           
            // The close handler frees the summary chart's resources and unbinds the view.
            this.Closed += new EventDelegate(Panel_Closed);
            this.Location = new Point(100, 100);

         
            // All panels are built only after the working copies exist, because building them
            // reads the dictionaries.
            this.BuildUI();
        }
        /// <summary>
        /// _summarryChart and _summaryView exist by the time this runs, because BuildTab builds the
        /// Solution Control panel even when that tab is not added.
        /// </summary>
        void Panel_Closed(object sender, EventArgs args)
        {
            _summarryChart.CleanUp();
            _summaryView.Bind = null;
        }

        public BCSettingDialog()
            : this(null)
        {
        }

        /// <summary>
        /// The order matters. Defaults are loaded before any panel reads the dictionaries. BuildTab
        /// creates the list controls that PopulateAllLists fills. BuildOkPanel must come before
        /// BuildDialog, which places both the tab group box and the OK panel.
        /// </summary>
        private void BuildUI()
        {
            this.InitializeWidgets();
            this.Initializedefaults();
            this.BuildTab();
            this.PopulateAllLists();
            this.HandleBackwardCompatibility();
            this.BuildOkPanel();
            this.BuildDialog();
        }

        void InitializeWidgets()
        {
            this.Text = "Solver Settings";
            this.Size = new Size(initWidth,initHeight);
        }

        private void profileEditor_click(object sender, EventArgs args)
        {
            OpenProfileEditor();
        }
        /// <summary>
        /// Shows ViewProfPlot on a newly made scene view, passing this dialog and mode 0.
        /// </summary>
        public void OpenProfileEditor()
        {
            SceneGraphView plotView = new SceneGraphView("GraphicsDispaly");
            ViewProfPlot mDialog = new ViewProfPlot(plotView, this, 0);
            mDialog.ShowDialog();

        }
        private void readProfile_click(object sender, EventArgs args)
        {
            readProfileFiles();

        }
        /// <summary>
        /// Asks for a profile file and checks its detected kind against the kind chosen in the
        /// browser. It then reads the file directly or, for kind 2, through AddProfileFileDialog.
        /// ICUtility.ErrorMessage is cleared first, so the message shown at the end comes only from
        /// this read. Example: the browser reports kind 1 and the file's first line starts with
        /// '('. The detected kind is then 0, the mismatch shows 'Please check the file type' and
        /// nothing is read.
        /// </summary>
        public void readProfileFiles()
        {
            int fileType = 0;
            ICUtility.ErrorMessage = "";
            string filePath = ICUtility.BrowseProfileFile(ref fileType);

            if (!String.IsNullOrEmpty(filePath))
            {
                int lType = 0;
                identifyProfileFileType(filePath, ref lType);
                // File type 3 from the browser accepts any recognised kind; otherwise the detected
                // kind must match what the user picked in the browse filter.
                if (lType < 0 || (lType != fileType && fileType!=3))
                {
                    MessageBox.Show("Please check the file type");
                    return;
                }
                // Kinds 0 and 1 go straight to the read command with the detected kind as its
                // argument; kind 2 opens a dialog instead.
                if (lType != 2)
                {
                    DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                    ICEReadProfileFile.InvokeAndWait(_context.CommandContext, containerRef, filePath, lType);
                }
                else
                {

                    AddProfileFileDialog mDialog = new AddProfileFileDialog(filePath, this);
                    mDialog.ShowDialog();
                }
                if (!String.IsNullOrEmpty(ICUtility.ErrorMessage))
                {
                    MessageBox.Show(ICUtility.ErrorMessage);

                }


            }
        }

        /// <summary>
        /// Only the first line decides the type: a line starting with "(" gives 0, one containing a
        /// comma or semicolon gives 2, anything else gives 1. lFileType stays -1 for an empty file,
        /// and a read error sets it to -1.
        /// </summary>
        public void identifyProfileFileType(string lFilePath, ref int lFileType)
        {
            try
            {
                System.IO.StreamReader lReadFile = new System.IO.StreamReader(lFilePath);
                // Set only after the reader has opened. If opening throws, the catch block sets -1
                // as well.
                lFileType = -1;

                String inp_line;
                while ((inp_line = lReadFile.ReadLine()) != null)
                {
                    // A non-ASCII first line shows its own format message and returns with
                    // lFileType still -1. readProfileFiles then also shows 'Please check the file
                    // type'.
                    if (!ICUtility.IsASCII(inp_line))
                    {
                        lReadFile.Close();
                        MessageBox.Show("Please check the file format.");
                        return;
                    }
                    if (inp_line.Contains("(") && inp_line.IndexOf("(") == 0)
                    {
                        lFileType = 0;
                        break;
                    }
                    else if (inp_line.Contains(",") || inp_line.Contains(";"))
                    {
                        lFileType = 2;
                        break;
                    }
                    else
                    {
                        lFileType = 1;
                        break;
                    }
                }
                lReadFile.Close();
            }
            catch
            {
                lFileType = -1;
            }
        }

        /// <summary>
        /// Reads a profile file through the overload of the read command that takes no kind
        /// argument. An empty or cancelled browse does nothing.
        /// </summary>
        public void readProfile()
        {
            String filePath = ICUtility.BrowseFile("Select Profile File:", "");

            if (!String.IsNullOrEmpty(filePath))
            {
                DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICEReadProfileFile.InvokeAndWait(_context.CommandContext, containerRef, filePath);
            }

        }
        /// <summary>
        /// Fills the two output lists with the names of boundary conditions and injections whose
        /// description contains any profile name that GetProfileListWithFileName returns for
        /// iFileName. The test is a plain substring search, and a name is added once per matching
        /// profile, so a condition that mentions two of the file's profiles appears twice. Both
        /// lists are cleared first, so callers may pass in lists they have used before.
        /// </summary>
        public void isProfileFileInUse(int iOperation, string iFileName, ref List<string> oBCRefList, ref List<string> oInjectionRefList)
        {
            oBCRefList.Clear();
            oInjectionRefList.Clear();
            List<String> lProfileList = ICUtility.GetProfileListWithFileName(iFileName, iOperation);
            foreach (string lBCRef in _nameToBCDescpt.Keys)
            {
                for (int i = 0; i < lProfileList.Count; i++)
                {
                    if (_nameToBCDescpt[lBCRef].Contains(lProfileList[i]))
                    {
                        oBCRefList.Add(lBCRef);
                    }
                }

            }
            foreach (string lBCRef in _nameToInjectionDescpt.Keys)
            {
                for (int i = 0; i < lProfileList.Count; i++)
                {
                    if (_nameToInjectionDescpt[lBCRef].Contains(lProfileList[i]))
                    {
                        oInjectionRefList.Add(lBCRef);
                    }
                }

            }

        }

        /// <summary>
        /// The remove command receives iOperation minus one, while isProfileFileInUse passes
        /// iOperation to ICUtility unchanged.
        /// </summary>
        public void removeProfileFile(int iOperation, string iFileName)
        {
            DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            ICERemoveProfileFile.InvokeAndWait(_context.CommandContext, containerRef, iFileName, iOperation - 1);

        }
        /// <summary>
        /// Reads a transient table through the profile read command as kind 1. An empty or
        /// cancelled browse does nothing.
        /// </summary>
        public void readTransientTable()
        {
            String filePath = ICUtility.BrowseFile("Select Transient Table File:", "");

            if (!String.IsNullOrEmpty(filePath))
            {
                DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICEReadProfileFile.InvokeAndWait(_context.CommandContext, containerRef, filePath,1);
            }

        }

        /// <summary>
        /// Reads a delimited file as kind 2, passing the profile name to create and the column
        /// names to take. An empty path does nothing.
        /// </summary>
        public void readCSVFile(String iFilePath, String iProfileName, List<String> iColumnName)
        {
            String filePath = iFilePath;

            if (!String.IsNullOrEmpty(filePath))
            {
                DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICEReadProfileFile.InvokeAndWait(_context.CommandContext, containerRef, filePath,2,iProfileName,iColumnName);
            }
        }

        #region list population
        /// <summary>
        /// Fills the injection, monitor, post-plane image and spark lists from their dictionaries;
        /// the boundary-condition list is filled while its own panel is built. The injection and
        /// spark list boxes exist even when the Physics tab is hidden, because BuildTab builds that
        /// panel in every case.
        /// </summary>
        private void PopulateAllLists()
        {
            PopulateListBox(_injectionpList, _nameToInjectionDescpt);
            PopulateListVeiw(_monitorList, _nameToMonitorDescpt);
            PopulateListVeiw(_postPlaneImageList, _nameToPostPlaneImageDescpt);
            PopulateListBox(_sparkList, _nameToSparkDescpt);

        }
        #endregion

        #region defaults
        /// <summary>
        /// Runs the initialize-settings command on the selected container and then reloads every
        /// property. The dialog therefore edits the values as they stand after the command, not the
        /// ones read in the constructor.
        /// </summary>
        private void Initializedefaults()
        {
            DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            ICEInitializeSettings.InvokeAndWait(_context.CommandContext, containerRef);
            _nameToBCDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "BoundaryConditions");
            _nameToMonitorDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "MonitorSettings");
            _nameToPostPlaneImageDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "PostPlaneImages");
            _nameToInjectionDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "Injections");
            _nameToSparkDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "Sparks");
            _nameToBasicSettingDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "BasicSettings");
            _nameToPatchDescpt = (List<string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "PatchSettings");
            _nameToSpciesDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SpeciesModelSettings");
            _nameToSpciesData = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SpciesData");
            _nameToInitSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "InitSettings");
            _nameToSolutionControl = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SolutionControl");
        

        }
        #endregion
        #region ui

        /// <summary>
        /// Every tab's panel is built, but the Physics tab is added only for solution type 3 and
        /// Solution Control is left out for type 2, so the controls those panels create exist in
        /// all cases. The order is needed. Basic Settings comes first and creates combos that other
        /// code reads by name. Physics then creates the Species Model combo that
        /// GetInitializationPropertyString reads for type 3, and only after that is the
        /// Initialization panel built.
        /// </summary>
        void BuildTab()
        {
            this._tabGroupBox = new GroupBox();
            
            this._settingsTabControl = new TabControl();
            _settingsTabControl.SelectedTabChanged += new SelectedTabChangedEventDelegate(settingTabControl_SelectedTabChanged);

            Tab basicSettingsTab = new Tab("Basic Settings");
            basicSettingsTab.Name = basicSettingTabName;
            InitializeBasicsettingPanel();
            basicSettingsTab.SetControl(_basicSettingPanel);
            
            this._settingsTabControl.Tabs.Add(basicSettingsTab);

            Tab physicsSettingsTab = new Tab("Physics Settings");
            physicsSettingsTab.Name = physicsSettingsTabName;
            // SetControl is called before the solution-type test, so the physics panel and all its
            // child panels are created even when this tab is not shown.
            physicsSettingsTab.SetControl(this.InitializePhysicsSettingPanel());
            if(ICUtility.getsolutionType()==3)
            this._settingsTabControl.Tabs.Add(physicsSettingsTab);
            

            Tab boundaryConditionTab = new Tab("Boundary Conditions");
            boundaryConditionTab.Name = bcSettingsTabName;
            boundaryConditionTab.SetControl(this.InitializeBoundaryConditionSettingPanel());
           this._settingsTabControl.Tabs.Add(boundaryConditionTab);

            Tab monitorDefTab = new Tab("Monitor Definitions");
            monitorDefTab.Name = monitorDefTabeName;
            monitorDefTab.SetControl(this.InitializeMonitorDefPanel());
            this._settingsTabControl.Tabs.Add(monitorDefTab);

            Tab initializationTab = new Tab("Initialization");
            initializationTab.Name = initializationTabName;
            initializationTab.SetControl(this.InitializationPanel());
           this._settingsTabControl.Tabs.Add(initializationTab);

           Tab solutionControlTab = new Tab("Solution Control");
           solutionControlTab.Name = solutionControlTabName;
           // Built in all cases. This creates the summary chart and the grids that Panel_Closed
           // and the refresh methods use.
           solutionControlTab.SetControl(this.InitiliazeSolutionControlPanel());
           if (ICUtility.getsolutionType()!=2)
               this._settingsTabControl.Tabs.Add(solutionControlTab);

            Tab postprocessTab = new Tab("Post Processing");
            postprocessTab.Name = postProcessTabName;
            postprocessTab.SetControl(this.InitializePostPlaneImagePanel());
            this._settingsTabControl.Tabs.Add(postprocessTab);
            this._tabGroupBox.SetControl(this._settingsTabControl);
        }

        /// <summary>
        /// Five columns of 5, 15, 60, 15 and 5 percent, and one row. Placements in this file read
        /// as (row, column), so OK sits in the first 15 percent column and Cancel in the second,
        /// with the wide column between them.
        /// </summary>
        void BuildOkPanel()
        {
            this._OkPanel = new TableLayoutPanel();           
            this._OkPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            this._OkPanel.Columns.Add(TableLayoutSizeType.Percent, 15);
            this._OkPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
            this._OkPanel.Columns.Add(TableLayoutSizeType.Percent, 15);
            this._OkPanel.Columns.Add(TableLayoutSizeType.Percent, 5);

            this._OkPanel.Rows.Add(TableLayoutSizeType.Percent, 100);

            this._idToButton["OK"] = this.GetButton("OK");
            this._idToButton["OK"].Click += new EventDelegate(Ok_Click);
            this._idToButton["Cancel"] = this.GetButton("Cancel");
            this._idToButton["Cancel"].Click += new EventDelegate(Cancel_Click);

            this._OkPanel.Controls.Add(this._idToButton["OK"], 0, 1);
            this._OkPanel.Controls.Add(this._idToButton["Cancel"], 0, 3);
        }

        /// <summary>
        /// Copies control values into the working dictionaries, validates them, writes all eleven
        /// properties back to the setup entity, saves the settings file and closes. The collect
        /// steps must come first: ValidateData reads species keys that SaveSpeciesModelProperties
        /// writes and equation entries that saveEqnEvents writes. If validation fails, the dialog
        /// stays open and nothing reaches the entity, though the in-memory dictionaries already
        /// hold the collected values.
        /// </summary>
        void Ok_Click(object sender, EventArgs args)
        {

            CreateBasicSettingDictionary();
            CreateInitDictionary();
            this.SaveSpeciesModelProperties();
            savespceisFractions();            
            createSaveDataDictionary();
            saveEqnEvents();
            saveAdaptiveTS();
            
          
                if (!ValidateData())
                {
                    
                   
                    return;
                }
            
           
                       
    
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "BoundaryConditions",_nameToBCDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "MonitorSettings", _nameToMonitorDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "PostPlaneImages", _nameToPostPlaneImageDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "Injections", _nameToInjectionDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "Sparks", _nameToSparkDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "BasicSettings", _nameToBasicSettingDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "PatchSettings", _nameToPatchDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "SpeciesModelSettings", _nameToSpciesDescpt);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "SpciesData", _nameToSpciesData);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "InitSettings", _nameToInitSettings);
            SetEntityPropertyCommand.InvokeAndWait(_iceSetupRef, "SolutionControl", _nameToSolutionControl);
            DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
           ICESaveBCSettingFile.InvokeAndWait(_context.CommandContext,containerRef);

           // When ICUtility reports that the setup component needs the Exclamation state, its cell
           // is set to UpToDate after saving. In any other state the cell is left alone.
           Melmedex.ProjectSchematic.State lState;
           ICUtility.getRequiredStateOfICESetuComponent(out lState,_context.CommandContext);
           if(lState==Melmedex.ProjectSchematic.State.Exclamation)
           ICEUpdateComponentCell.InvokeAndWait(_context.CommandContext, containerRef, "UpToDate");


            this.Close();
        }

        /// <summary>
        /// Closes without writing the dictionaries back. Commands already run while the dialog was
        /// open are not undone, such as profile reads, the initialize-settings command and default
        /// time-step updates.
        /// </summary>
        void Cancel_Click(object sender, EventArgs args)
        {
            this.Close();
        }

        void settingTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs args)
        {
        }

        void DetermineButtonState()
        {
        }
        /// <summary>
        /// One column with two rows, read as (row, column): the tab group box in row 0 and the OK
        /// panel in row 1.
        /// </summary>
        void BuildDialog()
        {
            this._mainPanel = new TableLayoutPanel();

            this._mainPanel.Columns.Add(TableLayoutSizeType.Percent, 100);

            this._mainPanel.Rows.Add(TableLayoutSizeType.Percent, 97);
            this._mainPanel.Rows.Add(TableLayoutSizeType.Percent, 7);
            
            this._mainPanel.Controls.Add(_tabGroupBox, 0, 0);
            this._mainPanel.Controls.Add(_OkPanel, 1, 0);

            this.SetControl(this._mainPanel);
        }
        
        #region Boundary Condition Setting
        #region boundary condition setting UI Creation

        /// <summary>
        /// Boundary Conditions tab: a table with fixed minimum and maximum sizes, whose first row
        /// holds the group box with the condition list and its buttons.
        /// </summary>
        TableLayoutPanel InitializeBoundaryConditionSettingPanel()
        {

            int comboIndex;
            int rowIndex;
            int rowCount = 2;
            int rowHeight = 100 / rowCount;

            #region table layout
            TableLayoutPanel bcSettingPanel = new TableLayoutPanel();
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();
            maxSize.Height = 625;
            maxSize.Width = 600;
            minSize.Height = 525;
            minSize.Width = 550;
            bcSettingPanel.MaximumSize = maxSize;
            bcSettingPanel.MinimumSize = minSize;

            bcSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 100);

            for (rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                bcSettingPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            }
            #endregion


            int columnIndex = 0;
            rowIndex = 0;

           
            _tabGroupBoxBoundaryCondition = InitializeBoundaryConGroupBox();

            
            bcSettingPanel.Controls.Add(_tabGroupBoxBoundaryCondition, columnIndex, rowIndex);
            columnIndex++;
           

            return bcSettingPanel;
        }

        private GroupBox InitializeBoundaryConGroupBox()
        {
            
            GroupBox lGroupBox = new GroupBox(Message.Format("Boundary Conditions"));
            lGroupBox.SetControl(InitializeBoundaryConditionPanel());

            return lGroupBox;
        }

        /// <summary>
        /// Builds the injection list box and its Create, Edit, Copy, Read and Delete buttons.
        /// Placements read as (row, column): the variable named columnIndex steps the row, so the
        /// list sits at row 1, column 1, and the buttons stack in rows 1 to 5 of column 2. The
        /// spark and boundary-condition panels use the same layout.
        /// </summary>
        TableLayoutPanel InitializeInjectionPanel()
        {
            #region table layout
            TableLayoutPanel injectionPanel = new TableLayoutPanel();

            injectionPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            injectionPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
            injectionPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            injectionPanel.Columns.Add(TableLayoutSizeType.Percent, 15);
            int rowCount = 8;
            var rowHeight = 100 / rowCount;
            for (var i = 0; i < rowCount; i++)
                injectionPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            #endregion 

            int columnIndex = 1;
            int rowIndex = 1;

            _injectionpList = new ListBox();
            _injectionpList.IsMultiSelectable=true;


            injectionPanel.Controls.Add(_injectionpList, columnIndex, rowIndex, 6,1);

            _idToButton["create_injection"] = GetButton("Create");
            _idToButton["create_injection"].Click += new EventDelegate(createinjection_Click);

            injectionPanel.Controls.Add(_idToButton["create_injection"], columnIndex, rowIndex + 1);
            columnIndex++;

            _idToButton["edit_injection"] = GetButton("Edit");
            _idToButton["edit_injection"].Click += new EventDelegate(editinjection_Click);

            injectionPanel.Controls.Add(_idToButton["edit_injection"], columnIndex, rowIndex + 1);
            columnIndex++;

            _idToButton["copy_injection"] = GetButton("Copy");
            _idToButton["copy_injection"].Click += new EventDelegate(copyinjection_Click);

            injectionPanel.Controls.Add(_idToButton["copy_injection"], columnIndex, rowIndex + 1);
            columnIndex++;

            _idToButton["read_injection"] = GetButton("Read");
            _idToButton["read_injection"].Click += new EventDelegate(readinjection_Click);

            injectionPanel.Controls.Add(_idToButton["read_injection"], columnIndex, rowIndex + 1);
            columnIndex++;

            _idToButton["remove_inection"] = GetButton("Delete");
            _idToButton["remove_inection"].Click += new EventDelegate(removeinjection_Click);

            injectionPanel.Controls.Add(_idToButton["remove_inection"], columnIndex, rowIndex + 1);

            _injectionpList.MouseDoubleClick += new MouseEventDelegate(injectionlist_doubleclick);
 
            return injectionPanel;
        }
        /// <summary>
        /// Names are copied before any removal, because each removal repopulates the list box and
        /// so clears the selection being iterated.
        /// </summary>
        void removeinjection_Click(object sender, EventArgs args)
        {
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            List<string> lSelectedNames = new List<string>();
            foreach (ListBoxItem item in _injectionpList.SelectedItems)
            {
                lSelectedNames.Add(item.Text);
            }
            foreach (string lName in lSelectedNames)
            {
                removefromInjectionList(lName);
                

            }

        }
        /// <summary>
        /// Adds every line of the chosen file as a new injection and then repopulates the list box
        /// from the dictionary.
        /// </summary>
        void readinjection_Click(object sender, EventArgs args)
        {
            String filePath = ICUtility.BrowseFile("Select Injection File:", "");

           if (!String.IsNullOrEmpty(filePath))
            {
              
                readInjectionList(filePath);
                PopulateListBox(_injectionpList, _nameToInjectionDescpt);
            }
        }
        /// <summary>
        /// Double-click opens the same edit dialog as the Edit button (mode 2); Create uses mode 1.
        /// Both edit paths need a selection first.
        /// </summary>
        void injectionlist_doubleclick(object sender, EventArgs args)
        {
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            InjectionDialog mDialog = new InjectionDialog(2, this);
            mDialog.ShowDialog();

        }
        /// <summary>
        /// CopyInjectionDialog is built with this dialog and is shown only when at least one
        /// injection is selected.
        /// </summary>
        void copyinjection_Click(object sender, EventArgs args)
        {
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            CopyInjectionDialog mDialog = new CopyInjectionDialog(this);
            mDialog.ShowDialog();
        }
        void editinjection_Click(object sender, EventArgs args)
        {
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            InjectionDialog mDialog = new InjectionDialog(2, this);
            mDialog.ShowDialog();
        }
        void createinjection_Click(object sender, EventArgs args)
        {

            InjectionDialog mDialog = new InjectionDialog(1, this);
            mDialog.ShowDialog();

        }

        /// <summary>
        /// Removes the injection if it is present. ICUtility then deletes the post-plane image tied
        /// to it from the image dictionary, and everything that depends on injections is refreshed.
        /// A missing key still runs the image cleanup and the refresh.
        /// </summary>
        public void removefromInjectionList(string key)
        {
            if (_nameToInjectionDescpt.ContainsKey(key))
            {
                _nameToInjectionDescpt.Remove(key);
            }
            ICUtility.DeleteInjectionImage(key, _nameToInjectionDescpt, ref _nameToPostPlaneImageDescpt);
            UpdateInjectionRelatedProperties();
        }

        public int getInjectionCount()
        {

            return _nameToInjectionDescpt.Count;

        }
        /// <summary>
        /// Applies one description to every selected injection while keeping each one's identity
        /// and placement keys. Always returns 1.
        /// </summary>
        public int editInjectionListMultiple(string key, string desciption)
        {
            int lReturnValue = 1;
            List<string> lKeyWordList = new List<string>();
            List<string> lList = new List<string>();
            lKeyWordList.Add("name");
            lKeyWordList.Add("X-Position");
            lKeyWordList.Add("Y-Position");
            lKeyWordList.Add("Z-Position");
            lKeyWordList.Add("X-Axis");
            lKeyWordList.Add("Y-Axis");
            lKeyWordList.Add("Z-Axis");
            // The kept keys are the seven names above plus each of them with '|Parameter'
            // appended, fourteen in all.
            for (int i = 0; i < lKeyWordList.Count; i++)
            {
                lList.Add(lKeyWordList[i] + "|" + "Parameter");
            }

            for (int i = 0; i < lList.Count; i++)
            {
                lKeyWordList.Add(lList[i]);
            }
            
            // Each selected description is split into keys and values, the kept keys are written
            // first and the new text is appended. Example: 'name=a;X-Position=1;Start CA=10;'
            // edited with 'Start CA=20;' becomes 'name=a;X-Position=1;Start CA=20;'. After each
            // injection its post-plane image is updated.
            for (int i = 0; i < _injectionpList.SelectedItems.Count; i++)
            {

                String lCurrKey = _injectionpList.SelectedItems[i].Text;
                String lCurrDesc = _nameToInjectionDescpt[lCurrKey];
                Dictionary<string, string> propDictionary = new Dictionary<string, string>();
                _utility.createPropertyDictionaryFromString(lCurrDesc, ref propDictionary, ';', '=');

                String lModifiedDesc = "";

                foreach (String sKey in propDictionary.Keys)
                {
                    if (lKeyWordList.Contains(sKey))
                    {
                        lModifiedDesc += sKey + "=" + propDictionary[sKey] + ";";
                    }
                }
                lModifiedDesc += desciption;

                _nameToInjectionDescpt[lCurrKey] = lModifiedDesc;
                ICUtility.EditInjectionImage(lCurrKey, _nameToInjectionDescpt, ref _nameToPostPlaneImageDescpt);
            }
            UpdateInjectionRelatedProperties();
            return lReturnValue;

        }

        /// <summary>
        /// Uses the multiple-edit path when more than one injection is selected; otherwise it
        /// edits, and may rename, the single selected one.
        /// </summary>
        public int editInjectionList(string key, string desciption)
        {
            int retVal = 0;
            if (_injectionpList.SelectedItems.Count > 1)
            {
                retVal = editInjectionListMultiple(key, desciption);
            }
            else
            {
                retVal = editInjectionListSingle(key, desciption);

            }
            return retVal;
        }

        public bool isMultipleInjectionSelected()
        {
            if (_injectionpList.SelectedItems.Count > 1)
                return true;
            return false;
        }

        /// <summary>
        /// Renames the selected injection to key with the new description through
        /// renameDictionaryKey, and returns that call's result unchanged. The image is then updated
        /// under the new name.
        /// </summary>
        public int editInjectionListSingle(string key, string desciption)
        {
            String currentKey = "";
            String currentDescription = "";
            getSelectedInjectionKey(ref currentKey, ref currentDescription);

            int lRetVal = _utility.renameDictionaryKey(currentKey, key, desciption, ref _nameToInjectionDescpt);

            ICUtility.EditInjectionImage(key, _nameToInjectionDescpt, ref _nameToPostPlaneImageDescpt);
            UpdateInjectionRelatedProperties();

            return lRetVal;

        }

        /// <summary>
        /// Returns -1 and changes nothing when the name already exists. Otherwise it stores the
        /// injection, creates its post-plane image on 'ice_cutplane_1-view', refreshes the
        /// dependents and returns 1.
        /// </summary>
        public int addInjectionList(string key, string desciption)
        {
            
            
            if (_nameToInjectionDescpt.ContainsKey(key))
            {
                return -1;
            }
            
            _nameToInjectionDescpt[key] = desciption;
            ICUtility.CreateInjectionImage(key, "ice_cutplane_1-view", _nameToInjectionDescpt, ref _nameToPostPlaneImageDescpt);
            UpdateInjectionRelatedProperties();
            return 1;
        }

        /// <summary>
        /// Refresh chain run after any injection change. Default time steps are recomputed from the
        /// injections only while ICUtility.getTimeStepChFlag() is false. Then the injection and
        /// image lists are refreshed, followed by the injection and TIMESTEP summary curves, the
        /// flamelet count and the equation events.
        /// </summary>
        public void UpdateInjectionRelatedProperties()
        {
           
            if (!ICUtility.getTimeStepChFlag())
            {
                DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICESetDefaultTimeSteps.InvokeAndWait(_context.CommandContext, containerRef, _nameToInjectionDescpt);
            }
            PopulateListBox(_injectionpList, _nameToInjectionDescpt);
            PopulateListVeiw(_postPlaneImageList, _nameToPostPlaneImageDescpt);
            RefreshInjectionSummary();
            RefreshInjectionFlamemletsDUFL();
            RefreshControlEvents();
        }

        /// <summary>
        /// Leaves name untouched and description empty when nothing is selected. Otherwise the
        /// first selected item's text is the key, and its description comes from the dictionary
        /// rather than the list.
        /// </summary>
        public void getSelectedInjectionKey(ref String name, ref String description)
        {
            description = "";
            if (_injectionpList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _injectionpList.SelectedItems[0].Text;
            description = _nameToInjectionDescpt[name];

        }
        /// <summary>
        /// Sets value to the named property of an injection, or to an empty string when the
        /// injection or the property is missing.
        /// </summary>
        public void getRequiredInjectionProperty(String name, String property, ref String value)
        {

            value = "";
            Dictionary<string, string> lCurrProp = new Dictionary<string, string>();
            if (!_nameToInjectionDescpt.ContainsKey(name))
            {
                return;
            }
            _utility.createPropertyDictionary(name, _nameToInjectionDescpt, ref lCurrProp);
            if (!lCurrProp.ContainsKey(property))
            {
                return;
            }
            value = lCurrProp[property];
        }
        /// <summary>
        /// Moves every injection whose evaporating species is not in the current species list to
        /// the first species of that list. An empty species list leaves all injections unchanged.
        /// </summary>
        public void RefreshInjectionEvSpcies()
        {
            List<string> lCurrList = GetSpeciesList();
            if (lCurrList.Count == 0)
            {
                return;
            }
            // Iterates over a copy, so that writing descriptions back does not change the
            // dictionary being enumerated.
            Dictionary<string, string> lInjectionDic = new Dictionary<string, string>(_nameToInjectionDescpt);
            foreach (string injSt in lInjectionDic.Keys)
            {
                string evaporatingSpecies = "";
                getRequiredInjectionProperty(injSt, "Evaporating Species", ref evaporatingSpecies);
                // Example: with species c7h16, o2 and n2, a stored 'Evaporating Species=ch4'
                // becomes 'Evaporating Species=c7h16'. When the property is absent, the looked-up
                // value is empty and the search text is not found in the description, so nothing
                // changes.
                if (!lCurrList.Contains(evaporatingSpecies))
                {
                    string injSpecies = "Evaporating Species=" + lCurrList[0];
                    string keyname = "Evaporating Species=" + evaporatingSpecies;
                    string currDescription = _nameToInjectionDescpt[injSt];
                    currDescription = currDescription.Replace(keyname, injSpecies);
                    _nameToInjectionDescpt[injSt] = currDescription;
                }

            }

        }

        /// <summary>
        /// Turns each line of the file into one injection named 'Imported-inj-N'. ICUtility
        /// supplies a table from property to search tag. Each tag is searched for in the line, and
        /// the value is read from the text between the tag and the next ')'. A property whose table
        /// entry is 'Constant' gets the literal value 'Constant'. An empty path returns at once.
        /// </summary>
        public void readInjectionList(String iPath)
        {
            if (iPath == "")
            {
                return;
            }

            using (System.IO.StreamReader file = new System.IO.StreamReader(iPath))
            {
                String line = "";
                int lCounter = 0;
                // Every line produces an entry, even one in which no tag is found; such an entry
                // holds only the constant properties.
                while ((line = file.ReadLine()) != null)
                {
                    Dictionary<string, string> lInjectDictionary = new Dictionary<string, string>();
                    ICUtility.createInjectionFilePropertyDictionary(ref lInjectDictionary);
                    String lCurrKey = "";
                    foreach (String lProp in lInjectDictionary.Keys)
                    {          
                        String lValue = "";
                        
                        if (lInjectDictionary[lProp] != "Constant")
                        {
                            int lBeginPos = 0;
                            // Example: with tag T and a line containing '(T . 42)', the slice is
                            // 'T . 42', splitting on '.' gives 'T ' and ' 42', and the value is
                            // '42'. Only the second piece is used, so a value that itself contains
                            // '.' keeps just the part before that dot.
                            lBeginPos = line.IndexOf(lInjectDictionary[lProp]);
                            if (lBeginPos < 0)
                            {
                                continue;
                            }
                            int lEndPos = 0;
                            lEndPos = line.IndexOf(")", lBeginPos);
                            // A tag with no ')' after it is skipped like a missing tag.
                            if (lEndPos < 0)
                            {
                                continue;
                            }
                            string lCurrSubString = line.Substring(lBeginPos, lEndPos - lBeginPos);
                            string[] lValueString = lCurrSubString.Split('.');
                            // A slice without a '.' is skipped as well.
                            if (lValueString.Length < 2)
                            {
                                continue;
                            }
                            lValue = lValueString[1].Trim();
                            // '#t' selects the rosin-rammler distribution; any other text gives
                            // uniform.
                            if (lProp == "Diameter Distribution")
                            {
                                if (lValue == "#t")
                                {
                                    lValue = "rosin-rammler";
                                }
                                else
                                {
                                    lValue = "uniform";
                                }
                            }
                        }
                        else
                        {
                            lValue = lInjectDictionary[lProp];
                        }
                        lCurrKey += lProp + "=" + lValue + ";";


                    }
                    
                        // Finds the first free number, starting from the running counter. Example:
                        // Imported-inj-0 and Imported-inj-1 already exist, so the first line
                        // becomes Imported-inj-2 and the counter moves on to 3.
                        while(_nameToInjectionDescpt.ContainsKey("Imported-inj-" + lCounter.ToString()))
                        {
                        lCounter++;
                        }

                        _nameToInjectionDescpt["Imported-inj-" + lCounter.ToString()] = lCurrKey;

                        lCounter++;
                    
                }
            }

        }
        #endregion

        #region monitor definition 
        #region monitor Definition UI creation

        /// <summary>
        /// Monitor Definitions tab: a list view with Create, Edit and Delete buttons, laid out like
        /// the injection panel but starting one row lower (list at row 2, buttons in rows 3 to 5 of
        /// column 2).
        /// </summary>
        private TableLayoutPanel InitializeMonitorDefPanel()
        {

            int comboIndex;
            int rowIndex;
            int rowCount = 18;
            int rowHeight = 100 / rowCount;

            #region table layout
            TableLayoutPanel mdSettingPanel = new TableLayoutPanel();
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();
            maxSize.Height = 625;
            maxSize.Width = 600;
            minSize.Height = 575;
            minSize.Width = 525;
            mdSettingPanel.MaximumSize = maxSize;
            mdSettingPanel.MinimumSize = minSize;

            mdSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            mdSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
            mdSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            mdSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 15);

            for (rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                mdSettingPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            }
            #endregion

            int columnIndex = 2;
            rowIndex = 1;

            _monitorList = GetZoneListView();

            mdSettingPanel.Controls.Add(_monitorList, columnIndex, rowIndex, 9,1);

            this._idToButton["create_monitor"] = GetButton("Create");
            this._idToButton["create_monitor"].Click += new EventDelegate(createmonitor_Click);
            mdSettingPanel.Controls.Add(_idToButton["create_monitor"], columnIndex, rowIndex + 1);
            columnIndex++;

            this._idToButton["edit_monitor"] = GetButton("Edit");
            this._idToButton["edit_monitor"].Click += new EventDelegate(editmonitor_Click);
            mdSettingPanel.Controls.Add(_idToButton["edit_monitor"], columnIndex, rowIndex + 1);
            columnIndex++;

            this._idToButton["remove_monitor"] = GetButton("Delete");
            this._idToButton["remove_monitor"].Click += new EventDelegate(removemonitor_Click);
            mdSettingPanel.Controls.Add(_idToButton["remove_monitor"], columnIndex, rowIndex + 1);
            _monitorList.MouseDoubleClick += new MouseEventDelegate(monitorlist_doubleclick);

            return mdSettingPanel;
        }
        void monitorlist_doubleclick(object sender, EventArgs args)
        {
            if (_monitorList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            MonitorDefCreateDialog mDialog = new MonitorDefCreateDialog(2, this);
            mDialog.ShowDialog();

        }
        void createmonitor_Click(object sender, EventArgs args)
        {
            MonitorDefCreateDialog mDialog = new MonitorDefCreateDialog(1, this);
            mDialog.ShowDialog();
        }
        void editmonitor_Click(object sender, EventArgs args)
        {
            if (_monitorList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            MonitorDefCreateDialog mDialog = new MonitorDefCreateDialog(2, this);
            mDialog.ShowDialog();
        }
        /// <summary>
        /// Names are taken from the first column before any removal, because each removal
        /// repopulates the list view and clears its selection.
        /// </summary>
        void removemonitor_Click(object sender, EventArgs args)
        {
            if (_monitorList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            List<string> lSelectedNames = new List<string>();
            foreach (ListViewItem item in _monitorList.SelectedItems)
            {
                lSelectedNames.Add(item.SubItems[0].Text);
            }
            foreach (string lName in lSelectedNames)
            {
                removefromMonitorList(lName);


            }

        }
        #endregion

        #region monitor Definition function calls

        /// <summary>
        /// Returns -1 for a name that already exists. Otherwise it adds the monitor, repopulates
        /// the list and returns 1.
        /// </summary>
        public int addtoMonitorList(string key, string desciption)
        {
            if (_nameToMonitorDescpt.ContainsKey(key))
            {
                return -1;
            }
            _nameToMonitorDescpt[key] = desciption;
            PopulateListVeiw(_monitorList, _nameToMonitorDescpt);
            return 1;
        }

        /// <summary>
        /// Removing a name that is absent still repopulates the list.
        /// </summary>
        public void removefromMonitorList(string key)
        {
            if (_nameToMonitorDescpt.ContainsKey(key))
            {
                _nameToMonitorDescpt.Remove(key);
            }
            PopulateListVeiw(_monitorList, _nameToMonitorDescpt);
        }

        /// <summary>
        /// Uses the selected monitor's name as the old key, lets renameDictionaryKey move the entry
        /// to key with the new description, and returns that call's result unchanged.
        /// </summary>
        public int editMonitorList(string key, string desciption)
        {

            String currentKey = "";
            String currentDescription = "";
            getSelectedMonitorKey(ref currentKey, ref currentDescription);
            int lRetVal = _utility.renameDictionaryKey(currentKey, key, desciption, ref _nameToMonitorDescpt);
            PopulateListVeiw(_monitorList, _nameToMonitorDescpt);
            return lRetVal;

        }

        /// <summary>
        /// Reads both values from the selected row: the name column and the first description
        /// subitem, which PopulateListVeiw fills from the dictionary.
        /// </summary>
        public void getSelectedMonitorKey(ref String name, ref String description)
        {
            description = "";
            if (_monitorList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _monitorList.SelectedItems[0].Text;
            description = _monitorList.SelectedItems[0].SubItems[1].Text;

        }
      #endregion
      #endregion

#region bounadry condition setting
        #region boundary condiiton setting UI setup
        /// <summary>
        /// Builds the boundary-condition list view and its buttons, and fills the list at once,
        /// which is why PopulateAllLists leaves this list out.
        /// </summary>
        TableLayoutPanel InitializeBoundaryConditionPanel()
        {

            #region table layout
            int rowCount = 8;
            var rowHeight = 100 / rowCount;

            TableLayoutPanel bcSettingPanel = new TableLayoutPanel();

            bcSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            bcSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
            bcSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            bcSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 15);
            
            for (var i = 0; i < rowCount; i++)
                bcSettingPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            #endregion 

            List<string> listOfZone = new List<string>();


            _bcNSList = GetZoneListView();

            int columnIndex = 1;
            int rowIndex = 1;

            bcSettingPanel.Controls.Add(_bcNSList, columnIndex, rowIndex, 6,1);

            this._idToButton["create_bc"] = GetButton("Create");
            this._idToButton["create_bc"].Click += new EventDelegate(createbc_Click);
            bcSettingPanel.Controls.Add(_idToButton["create_bc"], columnIndex, rowIndex+1);
            columnIndex++;

            this._idToButton["edit_bc"] = GetButton("Edit");
            this._idToButton["edit_bc"].Click += new EventDelegate(edidbc_Click);
            bcSettingPanel.Controls.Add(_idToButton["edit_bc"], columnIndex, rowIndex+1);
            columnIndex++;


            this._idToButton["remove_bc"] = GetButton("Delete");
            this._idToButton["remove_bc"].Click += new EventDelegate(removebc_Click);
            bcSettingPanel.Controls.Add(_idToButton["remove_bc"], columnIndex, rowIndex+1);
            columnIndex++;

            this._idToButton["copy_bc"] = GetButton("Copy");
            this._idToButton["copy_bc"].Click += new EventDelegate(copybc_Click);
            bcSettingPanel.Controls.Add(_idToButton["copy_bc"], columnIndex, rowIndex+1);
            columnIndex++;
            columnIndex++;

            this.PopulateListVeiw(_bcNSList, this._nameToBCDescpt);
            _bcNSList.MouseDoubleClick += new MouseEventDelegate(bclist_doubleclick);
            return bcSettingPanel;
        }

        /// <summary>
        /// Throws KeyNotFoundException unless a combo has been stored under 'bc_type'.
        /// </summary>
        public ComboBox GetBCTypeCombo()
        {
            return _idToCombo["bc_type"];
        }
        /// <summary>
        /// Names are gathered before removing, for the same reason as in removemonitor_Click: each
        /// removal repopulates the list.
        /// </summary>
        void removebc_Click(object sender, EventArgs args)
        {
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            List<string> lSelectedNames = new List<string>();
            foreach (ListViewItem item in _bcNSList.SelectedItems)
            {
                lSelectedNames.Add(item.SubItems[0].Text);
            }
            foreach (string lName in lSelectedNames)
            {
                removefromBCList(lName);


            }

        }
        void bclist_doubleclick(object sender, EventArgs args)
        {
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            BoundaryConditionsCreateDialog mDialog = new BoundaryConditionsCreateDialog(2, this);
            mDialog.ShowDialog();

        }
        void edidbc_Click(object sender, EventArgs args)
        {
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            BoundaryConditionsCreateDialog mDialog = new BoundaryConditionsCreateDialog(2, this);
            mDialog.ShowDialog();
        }
        void copybc_Click(object sender, EventArgs args)
        {
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            CopyBCDialog mDialog = new CopyBCDialog(this);
            mDialog.ShowDialog();
        }
        void createbc_Click(object sender, EventArgs args)
        {
            
                BoundaryConditionsCreateDialog mDialog = new BoundaryConditionsCreateDialog(1, this);
                mDialog.ShowDialog();
           

        }
        #endregion
        #region boundary condiiton list fuction call

        public int addtoBCList(string key, string desciption)
        {
            if (_nameToBCDescpt.ContainsKey(key))
            {
                
                return -1;
            }

            _nameToBCDescpt[key] = desciption;
            PopulateListVeiw(_bcNSList, this._nameToBCDescpt);
            
            return 1;
        }

        public void removefromBCList(string key)
        {
            if (_nameToBCDescpt.ContainsKey(key))
            {
                _nameToBCDescpt.Remove(key);
            }
            PopulateListVeiw(_bcNSList, _nameToBCDescpt);
        }

        /// <summary>
        /// Unlike the monitor, image, injection and spark edits, this one does not rename anything.
        /// The key must already exist (otherwise -1 is returned), and only its description is
        /// replaced.
        /// </summary>
        public int editBCList(string key, string desciption)
        {

            if (!_nameToBCDescpt.ContainsKey(key))
            {

                return -1;
            }
            _nameToBCDescpt[key] = desciption;
            PopulateListVeiw(_bcNSList, _nameToBCDescpt);
            return 1;

        }

        /// <summary>
        /// Same contract as getSelectedMonitorKey, applied to the boundary-condition list.
        /// </summary>
        public void getSelectedBCKey(ref String name, ref String description)
        {
            description = "";
            if (_bcNSList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _bcNSList.SelectedItems[0].Text;
            description = _bcNSList.SelectedItems[0].SubItems[1].Text;

        }
        #endregion

        #region patch dilog show call

        /// <summary>
        /// Opens PatchDialog with this dialog, whose public GetPatchList and SetPatchList give
        /// access to the patch entries.
        /// </summary>
        void patch_Click(object sender, EventArgs args)
        {

            PatchDialog mDialog = new PatchDialog(this);
            mDialog.ShowDialog();

        }

        #endregion

#endregion
#endregion
#endregion
        #region postplane Image setting
        #region postplane image UI setup
        /// <summary>
        /// Post Processing tab: an image list view with Create, Edit and Delete buttons, laid out
        /// like the monitor panel.
        /// </summary>
        private TableLayoutPanel InitializePostPlaneImagePanel()
        {

            int comboIndex;
            int rowIndex;
            int rowCount = 18;
            int rowHeight = 100 / rowCount;

            #region table layout
            TableLayoutPanel imageSettingPanel = new TableLayoutPanel();
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();
            maxSize.Height = 625;
            maxSize.Width = 600;
            minSize.Height = 575;
            minSize.Width = 525;
            imageSettingPanel.MaximumSize = maxSize;
            imageSettingPanel.MinimumSize = minSize;

            imageSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            imageSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
            imageSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            imageSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 15);

            for (rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                imageSettingPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            }
            #endregion


            int columnIndex = 2;
            rowIndex = 1;

          
          
           
            _postPlaneImageList = GetZoneListView();

            imageSettingPanel.Controls.Add(this._postPlaneImageList,columnIndex,rowIndex,9,1);
            this._idToButton["create_image"] = GetButton("Create");
            this._idToButton["create_image"].Click += new EventDelegate(createimage_Click);
            imageSettingPanel.Controls.Add(this._idToButton["create_image"], columnIndex, rowIndex + 1);
            columnIndex++;

            this._idToButton["edit_image"] = GetButton("Edit");
            this._idToButton["edit_image"].Click += new EventDelegate(editimage_Click);
            imageSettingPanel.Controls.Add(this._idToButton["edit_image"], columnIndex, rowIndex + 1);
            columnIndex++;

            this._idToButton["remove_image"] = GetButton("Delete");
            this._idToButton["remove_image"].Click += new EventDelegate(removeimage_Click);
            imageSettingPanel.Controls.Add(this._idToButton["remove_image"], columnIndex, rowIndex + 1);

            this._postPlaneImageList.MouseDoubleClick += new MouseEventDelegate(postPlaneImagelist_doubleclick);
            return imageSettingPanel;

        }
        void postPlaneImagelist_doubleclick(object sender, EventArgs args)
        {
            if (_postPlaneImageList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            PostImagesCreateDialog mDialog = new PostImagesCreateDialog(2, this);
            mDialog.ShowDialog();


        }

        void createimage_Click(object sender, EventArgs args)
        {
            
            PostImagesCreateDialog mDialog = new PostImagesCreateDialog(1, this);
            mDialog.ShowDialog();

        }
        void editimage_Click(object sender, EventArgs args)
        {
            if (_postPlaneImageList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            PostImagesCreateDialog mDialog = new PostImagesCreateDialog(2, this);
            mDialog.ShowDialog();
        }

        /// <summary>
        /// Names are gathered first for the same reason as in the other remove handlers.
        /// </summary>
        void removeimage_Click(object sender, EventArgs args)
        {
            if (_postPlaneImageList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            List<string> lSelectedNames = new List<string>();
            foreach (ListViewItem item in _postPlaneImageList.SelectedItems)
            {
                lSelectedNames.Add(item.SubItems[0].Text);
            }
            foreach (string lName in lSelectedNames)
            {
                removefromPostPlaneImageList(lName);


            }

        }
        #endregion
        #region postplane image list function calls

        /// <summary>
        /// Returns -1 for a name that already exists. Otherwise it adds the image, repopulates the
        /// list and returns 1.
        /// </summary>
        public int addtoPostPlaneImageList(string key, string desciption)
        {
            if (_nameToPostPlaneImageDescpt.ContainsKey(key))
            {
                return -1;
            }
            _nameToPostPlaneImageDescpt[key] = desciption;
            PopulateListVeiw(_postPlaneImageList, _nameToPostPlaneImageDescpt);
            return 1;
        }

        public void removefromPostPlaneImageList(string key)
        {
            if (_nameToPostPlaneImageDescpt.ContainsKey(key))
            {
                _nameToPostPlaneImageDescpt.Remove(key);
            }
            PopulateListVeiw(_postPlaneImageList, _nameToPostPlaneImageDescpt);
        }

        /// <summary>
        /// Renames the selected image entry to key with the new description through
        /// renameDictionaryKey, and returns that call's result.
        /// </summary>
        public int editPostPlaneImageList(string key, string desciption)
        {
            
            String currentKey = "";
            String currentDescription = "";
            getSelectedPostPlaneImageKey(ref currentKey, ref currentDescription);
            int lRetVal = _utility.renameDictionaryKey(currentKey, key, desciption, ref _nameToPostPlaneImageDescpt);
            PopulateListVeiw(_postPlaneImageList, _nameToPostPlaneImageDescpt);
            return lRetVal;

        }

        public void getSelectedPostPlaneImageKey(ref String name, ref String description)
        {
            description = "";
            if (_postPlaneImageList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _postPlaneImageList.SelectedItems[0].Text;
            description = _postPlaneImageList.SelectedItems[0].SubItems[1].Text;

        }
        #endregion
        #endregion

        #region physics settings
        #region physics setting UI setup
        /// <summary>
        /// Physics Settings tab. Read as (row, column), the combustion-model group sits in the 30
        /// percent row 0 and the chemistry tab control in the 70 percent row 1.
        /// </summary>
        TableLayoutPanel InitializePhysicsSettingPanel()
        {

            int comboIndex;
            int rowIndex;
            int rowCount = 2;
            int rowHeight = 100 / rowCount;

            #region table layout
            TableLayoutPanel mdSettingPanel = new TableLayoutPanel();

            mdSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            mdSettingPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
            mdSettingPanel.Rows.Add(TableLayoutSizeType.Percent, 70);
            
            #endregion


            // The chemistry tab control and all its tabs exist before the combustion-model group
            // is built, because the combo handlers and PopulateChemistryTabs use _idToTab and the
            // chemistry panels.
            _chemistryTabControl = new TabControl();
            InitializeChemistryTabs();

            int columnIndex = 0;

            rowIndex = 0;
            _grpCombustionModel = InitializeCombustionModelGroupBox();

            mdSettingPanel.Controls.Add(_grpCombustionModel, columnIndex, rowIndex);
            columnIndex++;

            rowIndex = 0;

            mdSettingPanel.Controls.Add(this._chemistryTabControl, columnIndex, rowIndex);
            columnIndex++;
            if (_pollutantPanel!=null)
            _pollutantPanel.RefreshData();


            PopulateChemistryTabs();

            // During BuildTab the initialization table does not exist yet, so this call returns at
            // once; InitializationPanel fills the table itself later.
            PopulateInitializationPropertiesPanel();
            return mdSettingPanel;
        }

        /// <summary>
        /// Creates all eight candidate tabs once and records them in _idToTab;
        /// PopulateChemistryTabs later chooses which of them are shown. Building the spark and
        /// injection panels here is what creates _sparkList and _injectionpList.
        /// </summary>
        private void InitializeChemistryTabs()
        {
            Tab materialTab = new Tab("Chemistry");
            _idToTab["Chemistry"] = materialTab;
            _materialPanel = new ChemistryDialog(1,this);
            materialTab.SetControl(_materialPanel);

            Tab boundarySpeciesTab = new Tab("Boundary");
            _idToTab["Boundary"] = boundarySpeciesTab;
            _boundarySpeciesPanel = new BoundarySpeciesDialog(this);
            boundarySpeciesTab.SetControl(_boundarySpeciesPanel);


            Tab flameletTab = new Tab("Flamelet");
            _idToTab["Flamelet"] = flameletTab;
            _flameleteParamPanel = new ChemistryDialog(3, this);
            flameletTab.SetControl(_flameleteParamPanel);

            Tab pollutantTab = new Tab("Pollutant");
            _idToTab["Pollutant"] = pollutantTab;
            _pollutantPanel = new ChemistryDialog(5, this);
            pollutantTab.SetControl(_pollutantPanel);

            Tab premixTab = new Tab("Premix");
            _idToTab["Premix"] = premixTab;
            _premixPanel = new ChemistryDialog(2, this);
            premixTab.SetControl(_premixPanel);


            Tab inertTab = new Tab("Inert");
            _idToTab["Inert"] = inertTab;
            _inertModelPanel = new ChemistryDialog(4, this);
            inertTab.SetControl(_inertModelPanel);

            Tab sparksTab = new Tab("Spark");
            sparksTab.SetControl(this.InitializeSparkPanel());
            _idToTab["Spark"] = sparksTab;

            Tab injectionTab = new Tab("Injection");
            injectionTab.SetControl(this.InitializeInjectionPanel());
            _idToTab["Injection"] = injectionTab;

        }

        private GroupBox InitializeCombustionModelGroupBox()
        {
            GroupBox lGroupBox = new GroupBox(Message.Format("Combustion Model"));
            lGroupBox.SetControl(InitializeCombustionModelPanel());

            return lGroupBox;
        }


        /// <summary>
        /// Builds the Engine Type and Species Model combos. The species combo is first created with
        /// the engine list and then refilled by PopulateCombustionModelList for the current engine.
        /// Stored values from the species settings are selected after that. The engine combo is
        /// disabled when ICUtility.getCombustionSolutionType() returns 1.
        /// </summary>
        private TableLayoutPanel InitializeCombustionModelPanel()
        {

            int rowCount = 4;
            int rowHeight = 100 / rowCount;
            TableLayoutPanel combustionPanel = new TableLayoutPanel();
            combustionPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            combustionPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            combustionPanel.Columns.Add(TableLayoutSizeType.Percent, 50);
          
            for (var i = 0; i < rowCount; i++)
                combustionPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);



            List<string> listOfEngines = new List<string>();
            listOfEngines.Add("CI Engine");
            listOfEngines.Add("SI Engine");

            int columnIndex = 1;
            int rowIndex = 0;

            this._idToLabel["Engine Type"] = this.GetLabel("Engine Type");
            combustionPanel.Controls.Add(this._idToLabel["Engine Type"], columnIndex, rowIndex);
            this._idToCombo["Engine Type"] = this.GetCombo(listOfEngines, 0);
            this._idToCombo["Engine Type"].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(enginetype_Changed);
            if(ICUtility.getCombustionSolutionType()==1)
                this._idToCombo["Engine Type"].Enabled = false;
            combustionPanel.Controls.Add(this._idToCombo["Engine Type"], columnIndex, rowIndex + 1);
            columnIndex++;

            
            
            this._idToLabel["Species Model"] = this.GetLabel("Species Model");
            combustionPanel.Controls.Add(this._idToLabel["Species Model"], columnIndex, rowIndex);
            this._idToCombo["Species Model"] = this.GetCombo(listOfEngines, 0);
            this._idToCombo["Species Model"].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(spciesmodelchanged_Changed);
            combustionPanel.Controls.Add(this._idToCombo["Species Model"], columnIndex, rowIndex + 1);

            this.PopulateCombustionModelList();

            if (_nameToSpciesDescpt.ContainsKey("Engine Type"))
            {
                ICUtility.setSelectedValue(_idToCombo["Engine Type"], _nameToSpciesDescpt["Engine Type"]);
            }
            if (_nameToSpciesDescpt.ContainsKey("Species Model"))
            {
                ICUtility.setSelectedValue(_idToCombo["Species Model"], _nameToSpciesDescpt["Species Model"]);
            }
            columnIndex++;
            return combustionPanel;
        }

        public string getSpciesModel()
        {
            return _idToCombo["Species Model"].Text;
        }
        /// <summary>
        /// Returns false until the inert panel exists, so calls made while the physics panel is
        /// still being built do not reach it.
        /// </summary>
        public bool isInert()
        {
            if (_inertModelPanel == null)
                return false;
            return _inertModelPanel.isInert();
        }
        /// <summary>
        /// A species-model change rebuilds, in this order, the chemistry tabs, the
        /// species-dependent panels and the equation events.
        /// </summary>
        void spciesmodelchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulateChemistryTabs();            
            PopulateSpceisRelatedPanels();
            RefreshControlEvents();

        }

        /// <summary>
        /// An engine change first refills the species-model list, which resets it to the first
        /// entry, and then rebuilds the tabs and the spark parts of the summary.
        /// </summary>
        void enginetype_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulateCombustionModelList();
            PopulateChemistryTabs();
            RefreshSparkCheckListWithEngineType();
            RefreshSparkSummary();
        }

        /// <summary>
        /// Rebuilds the visible chemistry tabs from the two combos. CI with Laminar Finite Rate
        /// shows Chemistry, Injection and Pollutant. CI with Diesel Unsteady Flamelet shows
        /// Chemistry, Boundary, Injection, Flamelet, Inert and Pollutant. SI with Laminar Finite
        /// Rate shows Chemistry, Injection, Spark and Pollutant. SI with Partial Premixed shows
        /// Chemistry, Boundary, Premix, Injection, Spark, Inert and Pollutant.
        /// </summary>
        private void PopulateChemistryTabs()
        {
            this._chemistryTabControl.Tabs.Clear();
            bool flamelet = false;
            bool premix=false;
            if (this._idToCombo["Species Model"].Text == "Laminar Finite Rate")
            {
                this._chemistryTabControl.Tabs.Add(this._idToTab["Chemistry"]);              
            }
            
            else if (this._idToCombo["Species Model"].Text == "Diesel Unsteady Flamelet")
            {
                this._chemistryTabControl.Tabs.Add(this._idToTab["Chemistry"]);
                this._chemistryTabControl.Tabs.Add(this._idToTab["Boundary"]);
                this._chemistryTabControl.Tabs.Add(this._idToTab["Injection"]);
                this._chemistryTabControl.Tabs.Add(this._idToTab["Flamelet"]);
                flamelet = true;
            }
            else if (this._idToCombo["Species Model"].Text == "Partial Premixed")
            {
                this._chemistryTabControl.Tabs.Add(this._idToTab["Chemistry"]);
                this._chemistryTabControl.Tabs.Add(this._idToTab["Boundary"]);
                this._chemistryTabControl.Tabs.Add(this._idToTab["Premix"]);
                flamelet = true;
                premix = true;
            }
            
            // Tells the material panel whether a flamelet-type model (Diesel Unsteady Flamelet or
            // Partial Premixed) is active and whether premix is active.
            _materialPanel.SetandDisableMaterialInputForDUFL(flamelet,premix);
            // The CI test leaves out Diesel Unsteady Flamelet because that branch above has
            // already added Injection, so the tab appears only once.
            if (this._idToCombo["Engine Type"].Text == "CI Engine" && this._idToCombo["Species Model"].Text != "Diesel Unsteady Flamelet")
            {
                this._chemistryTabControl.Tabs.Add(this._idToTab["Injection"]);

            }

            if (this._idToCombo["Engine Type"].Text == "SI Engine")
            {
                this._chemistryTabControl.Tabs.Add(this._idToTab["Injection"]);
                this._chemistryTabControl.Tabs.Add(this._idToTab["Spark"]);
            }


            if (this._idToCombo["Species Model"].Text == "Diesel Unsteady Flamelet" || this._idToCombo["Species Model"].Text == "Partial Premixed")
            {
                this._chemistryTabControl.Tabs.Add(this._idToTab["Inert"]);
            }

            this._chemistryTabControl.Tabs.Add(this._idToTab["Pollutant"]);
        }
        /// <summary>
        /// CI offers Laminar Finite Rate and Diesel Unsteady Flamelet; any other engine text offers
        /// Laminar Finite Rate and Partial Premixed. The selection is reset to the first entry.
        /// </summary>
        private void PopulateCombustionModelList()
        {
            this._idToCombo["Species Model"].Clear();
            if (this._idToCombo["Engine Type"].Text == "CI Engine")
            {
                this._idToCombo["Species Model"].AddItem("Laminar Finite Rate");
                this._idToCombo["Species Model"].AddItem("Diesel Unsteady Flamelet");
            }
            else
            {
                this._idToCombo["Species Model"].AddItem("Laminar Finite Rate");
                this._idToCombo["Species Model"].AddItem("Partial Premixed");
            }
            this._idToCombo["Species Model"].SelectedIndex = 0;
        }

        /// <summary>
        /// Wraps the spark panel in a group box that is hidden unless the solution type is 3.
        /// </summary>
        private GroupBox InitializeSparkGroupBox()
        {


            GroupBox lGroupBox = new GroupBox(Message.Format("Sparks"));
            if(ICUtility.getsolutionType()!=3)
                lGroupBox.Visible=false;
            
            lGroupBox.SetControl(InitializeSparkPanel());
            return lGroupBox;
        }



        /// <summary>
        /// Spark list box with Create, Edit, Copy and Delete buttons, laid out like the injection
        /// panel.
        /// </summary>
        TableLayoutPanel InitializeSparkPanel()
        {
            #region table layout
            TableLayoutPanel sparkPanel = new TableLayoutPanel();

            sparkPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            sparkPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
            sparkPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            sparkPanel.Columns.Add(TableLayoutSizeType.Percent, 15);
            int rowCount = 8;
            var rowHeight = 100 / rowCount;
            for (var i = 0; i < rowCount; i++)
                sparkPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            #endregion 

            int columnIndex = 1;
            int rowIndex = 1;

            _sparkList = new ListBox();
            _sparkList.IsMultiSelectable=true;


            sparkPanel.Controls.Add(_sparkList, columnIndex, rowIndex, 6,1);

            _idToButton["create_spark"] = GetButton("Create");
            _idToButton["create_spark"].Click += new EventDelegate(createspark_Click);

            sparkPanel.Controls.Add(_idToButton["create_spark"], columnIndex, rowIndex + 1);
            columnIndex++;

            _idToButton["edit_spark"] = GetButton("Edit");
            _idToButton["edit_spark"].Click += new EventDelegate(editspark_Click);

            sparkPanel.Controls.Add(_idToButton["edit_spark"], columnIndex, rowIndex + 1);
            columnIndex++;

            _idToButton["copy_spark"] = GetButton("Copy");
            _idToButton["copy_spark"].Click += new EventDelegate(copyspark_Click);

            sparkPanel.Controls.Add(_idToButton["copy_spark"], columnIndex, rowIndex + 1);
            columnIndex++;

            _idToButton["remove_spark"] = GetButton("Delete");
            _idToButton["remove_spark"].Click += new EventDelegate(removespark_Click);

            sparkPanel.Controls.Add(_idToButton["remove_spark"], columnIndex, rowIndex + 1);

            _sparkList.MouseDoubleClick += new MouseEventDelegate(sparklist_doubleclick);

            return sparkPanel;
        }

        /// <summary>
        /// Names are copied before removing, because each removal repopulates the list box and
        /// clears the selection.
        /// </summary>
        void removespark_Click(object sender, EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            List<string> lSelectedNames = new List<string>();
            foreach (ListBoxItem item in _sparkList.SelectedItems)
            {
                lSelectedNames.Add(item.Text);
            }
            foreach (string lName in lSelectedNames)
            {
                removefromsparkList(lName);


            }

        }
        void sparklist_doubleclick(object sender, EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            SparkDialog mDialog = new SparkDialog(2, this);
            mDialog.ShowDialog();

        }
        void copyspark_Click(object sender, EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            CopySparkDialog mDialog = new CopySparkDialog(this);
            mDialog.ShowDialog();
        }
        void editspark_Click(object sender, EventArgs args)
        {
            if (_sparkList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            SparkDialog mDialog = new SparkDialog(2, this);
            mDialog.ShowDialog();
        }
        void createspark_Click(object sender, EventArgs args)
        {

            SparkDialog mDialog = new SparkDialog(1, this);
            mDialog.ShowDialog();

        }

        /// <summary>
        /// Removes the spark if it is present, then refreshes the list, the spark summary curve and
        /// the equation events.
        /// </summary>
        public void removefromsparkList(string key)
        {
            if (_nameToSparkDescpt.ContainsKey(key))
            {
                _nameToSparkDescpt.Remove(key);
            }
            UpdateSparkRelatedProperties();
        }

        public int getSparkCount()
        {

            return _nameToSparkDescpt.Count;

        }

        /// <summary>
        /// Renames the selected spark to key with the new description via renameDictionaryKey. The
        /// refresh that follows recomputes the Premix start angle, which depends on the spark
        /// angles.
        /// </summary>
        public int editSparkList(string key, string desciption)
        {
            String currentKey = "";
            String currentDescription = "";
            getSelectedSparkKey(ref currentKey, ref currentDescription);

            int lRetVal = _utility.renameDictionaryKey(currentKey, key, desciption, ref _nameToSparkDescpt);

            UpdateSparkRelatedProperties();

            return lRetVal;

        }

        /// <summary>
        /// Returns -1 for a name that already exists; otherwise it stores the spark, refreshes the
        /// dependents and returns 1.
        /// </summary>
        public int addSparkList(string key, string desciption)
        {
            
            if (_nameToSparkDescpt.ContainsKey(key))
            {
                return -1;
            }
            _nameToSparkDescpt[key] = desciption;
            UpdateSparkRelatedProperties();
            return 1;
        }

        /// <summary>
        /// Refresh chain after any spark change: the list box, the spark summary curve, and the
        /// equation events, whose Premix start angle depends on the earliest spark.
        /// </summary>
        public void UpdateSparkRelatedProperties()
        {
            PopulateListBox(_sparkList, _nameToSparkDescpt);
            RefreshSparkSummary();
            RefreshControlEvents();
        }

        /// <summary>
        /// Same contract as getSelectedInjectionKey, applied to sparks.
        /// </summary>
        public void getSelectedSparkKey(ref String name, ref String description)
        {
            description = "";
            if (_sparkList.SelectedItems.Count <= 0)
            {
                return;
            }
            name = _sparkList.SelectedItems[0].Text;
            description = _nameToSparkDescpt[name];

        }
        #endregion
        #endregion
        #region spices and Initialization
        #region functions calls to combustionmodel panel; material, boundary, flamele panels
        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers that change it change what
        /// Ok_Click saves.
        /// </summary>
        public Dictionary<string, string> GetSpeciesProperties()
        {
            return _nameToSpciesDescpt;
        }
        /// <summary>
        /// Writes both combo texts and then lets each chemistry panel add its entries in a fixed
        /// order: premix, material, flamelet, inert, pollutant. A key written by more than one
        /// panel keeps the last value.
        /// </summary>
        private void SaveSpeciesModelProperties()
        {
            _nameToSpciesDescpt["Engine Type"] = _idToCombo["Engine Type"].Text;
            _nameToSpciesDescpt["Species Model"] = _idToCombo["Species Model"].Text;
            _premixPanel.SaveSpeciesPropertiesToDictionaty(ref _nameToSpciesDescpt);
            _materialPanel.SaveSpeciesPropertiesToDictionaty(ref _nameToSpciesDescpt);
            _flameleteParamPanel.SaveSpeciesPropertiesToDictionaty(ref _nameToSpciesDescpt);

            _inertModelPanel.SaveSpeciesPropertiesToDictionaty(ref _nameToSpciesDescpt);
            _pollutantPanel.SaveSpeciesPropertiesToDictionaty(ref _nameToSpciesDescpt);
           
        }
        /// <summary>
        /// Stores the flamelet zone text under the key 'Flamelete Zones' in the species settings.
        /// </summary>
        public void SetFlameletZoneList(String lZoneString)
        {
            _nameToSpciesDescpt["Flamelete Zones"] = lZoneString;
            
           
        }
        public void GetFlameletZoneList(ref String lZoneString)
        {
            lZoneString = "";
            if (_nameToSpciesDescpt.ContainsKey("Flamelete Zones"))
            {
                lZoneString=_nameToSpciesDescpt["Flamelete Zones"];
            }

        }
        /// <summary>
        /// Stores text under 'Flamelete Parameters'. RefreshInjectionFlamemletsDUFL overwrites the
        /// same key whenever the injections change.
        /// </summary>
        public void SetFlameletParam(String lZoneString)
        {
            _nameToSpciesDescpt["Flamelete Parameters"] = lZoneString;


        }
        public void GetFlameletParam(ref String lZoneString)
        {
            lZoneString = "";
            if (_nameToSpciesDescpt.ContainsKey("Flamelete Parameters"))
            {
                lZoneString = _nameToSpciesDescpt["Flamelete Parameters"];
            }

        }
    

        /// <summary>
        /// Hands out the live species-data dictionary. savespceisFractions and
        /// CheckandRefreshSpeciesFractionData clear and refill this same instance, so a reference
        /// obtained here stays current.
        /// </summary>
        public void GetBoundarySpeciesData(ref Dictionary<string, string> lDictionary)
        {
            lDictionary = _nameToSpciesData;
        }     

        #endregion
        #region initialization panel UI setup.
        /// <summary>
        /// Initialization tab. Read as (row, column), the scroll area with the property table fills
        /// the 85 percent row 0, and the Patch button sits in row 1.
        /// </summary>
        TableLayoutPanel InitializationPanel()
        {
            #region table layout
            int comboIndex;
            int rowIndex;
            int rowCount = 18;
            int rowHeight = 100 / rowCount;

            TableLayoutPanel initializationPanel = new TableLayoutPanel();

            initializationPanel.Columns.Add(TableLayoutSizeType.Percent, 100);           
            initializationPanel.Rows.Add(TableLayoutSizeType.Percent, 85);
            initializationPanel.Rows.Add(TableLayoutSizeType.Percent, 5);
            initializationPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
 
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();
            maxSize.Height = 425;
            maxSize.Width = 400;
            minSize.Height = 400;
            minSize.Width = 375;
            _initialiZationPanel = new ScrollArea();
            _initialiZationPanel.MaximumSize = maxSize;
            _initialiZationPanel.MinimumSize = minSize;
            #endregion 
          
            _initilizationPropertyPanel = new TableLayoutPanel();
            _initiUserControl = new UserControl();
            _initiUserControl.Controls.Add(_initilizationPropertyPanel);
            _initialiZationPanel.SetControl(_initiUserControl);
            PopulateInitializationPropertiesPanel();
           
           initializationPanel.Controls.Add(_initialiZationPanel, 0, 0);

    
            this._idToButton["patch"] = GetButton("Patch");
            this._idToButton["patch"].Click += new EventDelegate(patch_Click);
            initializationPanel.Controls.Add(this._idToButton["patch"], 1, 0);
            return initializationPanel;
        }

        /// <summary>
        /// Rebuilds the stored initial values from the text boxes of the properties listed right
        /// now, dropping any stored entry that is not in that list. Example: for Diesel Unsteady
        /// Flamelet the list holds the seven flow entries, the two mixture-fraction entries and
        /// Inert Variable when inert, so no species values are stored here.
        /// </summary>
        void CreateInitDictionary()
        {
            List<string> lCurrString = GetInitializationPropertyString(0);
            _nameToInitSettings.Clear();
            for (int i = 0; i < lCurrString.Count;i++)
            {
                if(_idToText.ContainsKey(lCurrString[i]))
                    _nameToInitSettings[lCurrString[i]] = _idToText[lCurrString[i]].Text;
            }
 
        }

        /// <summary>
        /// Lays out one row per initialization property, with its label and numeric text box, and
        /// sizes the scrollable content to fit. The null check covers the call made while the
        /// physics panel is built, before this table exists.
        /// </summary>
        public void PopulateInitializationPropertiesPanel()
        {
            if (_initilizationPropertyPanel == null)
                return;
            
            List<String> lInitPropertyList = GetInitializationPropertyString(0);
            int rowCount = lInitPropertyList.Count;
            // The list always holds the seven flow properties, so rowCount is at least 7 and the
            // division is never by zero.
            int rowHeight = 100 / rowCount;

            _initilizationPropertyPanel.Controls.Clear();
            _initilizationPropertyPanel.Rows.Clear();
            _initilizationPropertyPanel.Columns.Clear();


            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();
            // Each row gets a height of 30: ten properties give a maximum of 300 and a minimum of
            // 275.
            maxSize.Height = 30*lInitPropertyList.Count;
            maxSize.Width = 400;
           minSize.Height = maxSize.Height-25;
           minSize.Width = 375;
           _initilizationPropertyPanel.MaximumSize = maxSize;
           _initilizationPropertyPanel.MinimumSize = minSize;

           _initiUserControl.MaximumSize = maxSize;
           _initiUserControl.MinimumSize = minSize;

           for (var i = 0; i < rowCount; i++)
               _initilizationPropertyPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            
            _initilizationPropertyPanel.Columns.Add(TableLayoutSizeType.Percent, 50);
            _initilizationPropertyPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
            _initilizationPropertyPanel.Columns.Add(TableLayoutSizeType.Percent, 10);


            for (var i = 0; i < rowCount; i++)
            {
                // Labels and text boxes are created only once per property name and are reused on
                // later rebuilds, so a property that leaves the list and comes back keeps its
                // control.
                if(!_idToLabel.ContainsKey(lInitPropertyList[i]))
                     _idToLabel[lInitPropertyList[i]] = this.GetLabel(lInitPropertyList[i]);

                // Read as (row, column): the label goes in column 0 and its text box in column 1.
                _initilizationPropertyPanel.Controls.Add(_idToLabel[lInitPropertyList[i]], i, 0);

                if(!_idToText.ContainsKey(lInitPropertyList[i]))
                    _idToText[lInitPropertyList[i]] = this.GetTextBox("0",true);

                _idToInputControl[lInitPropertyList[i]] = _idToText[lInitPropertyList[i]];
                _initilizationPropertyPanel.Controls.Add(_idToText[lInitPropertyList[i]], i, 1);
             

            }

            // Fills the boxes from stored data last, which overwrites whatever the reused boxes
            // held.
            RefreshDataSpciesInitialization();


        }
        /// <summary>
        /// Copies stored values into the initialization boxes: first the third comma field of each
        /// species-data entry, then each stored init setting, so a name present in both shows the
        /// init value. Example: o2 stored as '0,0.233,0.21' shows 0.21. Because _nameToInitSettings
        /// is rebuilt only in Ok_Click, each rebuild of the table shows the stored initial values
        /// again.
        /// </summary>
        public void RefreshDataSpciesInitialization()
        {
            foreach (String keyName in _nameToSpciesData.Keys)
            {                
                String[] lSapStrings = _nameToSpciesData[keyName].Split(',');
                if (_idToText.ContainsKey(keyName) && lSapStrings.Length >= 3)
                {
                    _idToText[keyName].Text = lSapStrings[2];
                }
             }
            foreach (String keyName in _nameToInitSettings.Keys)
            {
                if (_idToText.ContainsKey(keyName))
                {
                    _idToText[keyName].Text= _nameToInitSettings[keyName];
                }

            }
            
        }
        /// <summary>
        /// Lists the initialization rows. The seven flow properties are always present. For
        /// solution type 3, Partial Premixed adds Progress Variable and both mixture-fraction
        /// entries, and Diesel Unsteady Flamelet adds the two mixture-fraction entries. Either
        /// model also adds Inert Variable when inert, and the list is returned there. Other type-3
        /// models append the species list unless optionOnlyProp is 1. Example: Laminar Finite Rate
        /// with species o2 and n2 gives nine entries.
        /// </summary>
        public List<string> GetInitializationPropertyString(int optionOnlyProp = 0)
        {
            List<string> initPropertyList = new List<string>();
            initPropertyList.Add("Gauge Pressure");
            initPropertyList.Add("X Velocity");
            initPropertyList.Add("Y Velocity");
            initPropertyList.Add("Z Velocity");
            initPropertyList.Add("Temperature");
            initPropertyList.Add("Turbulent Kinetic Energy");
            initPropertyList.Add("Turbulent Dissipition Rate");
            if (ICUtility.getsolutionType() == 3)
            {
                if (this._idToCombo["Species Model"].Text == "Partial Premixed")
                {
                    initPropertyList.Add("Progress Variable");
                    initPropertyList.Add("Mean Mixture Fraction");
                    initPropertyList.Add("Mixture Fraction Variance");
                }
                else if (_idToCombo["Species Model"].Text == "Diesel Unsteady Flamelet")
                {
                    initPropertyList.Add("Mean Mixture Fraction");
                    initPropertyList.Add("Mixture Fraction Variance");
                }
                // Flamelet-type models return here without any species. optionOnlyProp matters
                // only for other models, and reading the Species Model combo needs the physics
                // panel built first.
                if (this._idToCombo["Species Model"].Text == "Partial Premixed" || this._idToCombo["Species Model"].Text == "Diesel Unsteady Flamelet")
                {
                    if(isInert())
                    initPropertyList.Add("Inert Variable");
                    return initPropertyList;
                }
                
                if (optionOnlyProp == 1)
                    return initPropertyList;
                List<string> lCurrList =GetSpeciesList();
                for (int i = 0; i < lCurrList.Count; i++)
                {
                    initPropertyList.Add(lCurrList[i]);
                }

            }
            return initPropertyList;
        }

        /// <summary>
        /// Fixed species set used whenever the species model is Partial Premixed, independent of
        /// any chemistry file or material.
        /// </summary>
        public List<string> GetSpeciesListForPartialPremixed()
        {
            List<string> lReturnList = new List<string>();
            lReturnList.Add("c8h18<iso>");
            lReturnList.Add("c7h16");
            lReturnList.Add("ch4");
            lReturnList.Add("o2");
            lReturnList.Add("n2");

            return lReturnList;

        }
        /// <summary>
        /// Returns the species for the current model. Partial Premixed uses the fixed list.
        /// File-based material input reads the species from the chemistry file named in the basic
        /// settings box. Otherwise the species come from the material panel's database material.
        /// The list is empty when the file box is blank or no material panel exists.
        /// </summary>
        public List<string> GetSpeciesList()
        {
            List<string> lCurrList = new List<string>();
            if (_idToCombo.ContainsKey("Species Model") && _idToCombo["Species Model"].Text == "Partial Premixed")
            {
                lCurrList = GetSpeciesListForPartialPremixed();
                return lCurrList;
            }
            int lOption = 1;
            if (_materialPanel != null)
            {
                lOption = _materialPanel.GetMarerialInputOption();
            }
            if (lOption == 2) // chemkin file
            {
                if (_idToText.ContainsKey("ICE Chemkin File"))
                {
                    
                    String filePath = _idToText["ICE Chemkin File"].Text;
                    if (filePath != "")
                    {
                        string lFileName = System.IO.Path.GetFileName(filePath);
                        // Only the file name of the typed path is kept and resolved inside the ICE
                        // folder, so the file is always looked up in that folder under the same
                        // name.
                        filePath = ICUtility.GetICEFolderFilePath(lFileName);
                        lCurrList = ICUtility.GetSpceiesListFromChemKin(filePath);
                    }
                }
            }
            else if (_materialPanel != null)
            {
                string lMarterialName = _materialPanel.GetMarerial();
                lCurrList = ICUtility.GetSpceiesListFromFluentDataBase(lMarterialName);
            }

            return lCurrList;
        }

        /// <summary>
        /// Rebuilds the species data from the boundary panel and the initialization boxes. Each
        /// kept species gets the boundary panel's text, a comma, and its initial value from its
        /// text box, or '0' when it has no box. The readers in this class split the result into
        /// fuel, oxidizer and initial fields. Returns with no change while the boundary panel is
        /// missing.
        /// </summary>
        public void savespceisFractions()
        {
            Dictionary<string, string> boundarySpeciesProperties = new Dictionary<string, string>();
            if (_boundarySpeciesPanel == null)
                return;
            _boundarySpeciesPanel.GetBoundarySpeciesDataFromPanel(ref boundarySpeciesProperties);
           
            _nameToSpciesData.Clear();
            List<string> lCurrList = GetSpeciesList();

            for (int i = 0; i < lCurrList.Count;i++)
            {
                String lInitData = "";
                if (_idToText.ContainsKey(lCurrList[i]))
                {
                    lInitData = _idToText[lCurrList[i]].Text;
                }
                else
                    lInitData = "0";
                
                // Species that the boundary panel does not report are left out of the data.
                // Example: if the panel reports '0,0.233' for o2 and the o2 box holds 0, the entry
                // becomes '0,0.233,0'.
                if(boundarySpeciesProperties.ContainsKey(lCurrList[i]))
                    _nameToSpciesData[lCurrList[i]] = boundarySpeciesProperties[lCurrList[i]] + "," + lInitData;
            }
          
           



        }



        /// <summary>
        /// For models other than Laminar Finite Rate, the boundary fractions are checked and the
        /// boundary panel's list is rebuilt. For every model, the initialization table, the
        /// injection evaporating species and the pollutant controls then follow the new species
        /// list.
        /// </summary>
        public void PopulateSpceisRelatedPanels()
        {
            if (_idToCombo.ContainsKey("Species Model") && _idToCombo["Species Model"].Text != "Laminar Finite Rate")
            {
                CheckandRefreshSpeciesFractionData();
                if(_boundarySpeciesPanel!=null )
                _boundarySpeciesPanel.PopulatePramList();
            }
           PopulateInitializationPropertiesPanel();
           RefreshInjectionEvSpcies();

           if (_pollutantPanel != null)
           {
               _pollutantPanel.RefreshPolutantSpeciesControls();
           }

        }

        /// <summary>
        /// Sums the fuel and oxidizer fields of the stored species data for the current species
        /// list. The data is reset to defaults when either total is above 1 or exactly 0. If
        /// ConvertToDblICE throws FormatException, that entry stops adding at the failing field.
        /// </summary>
        public void CheckandRefreshSpeciesFractionData()
        {
            double _totalBoundaryFuel = 0;
            double _totalBoundaryOxidizer = 0;
            List<string> lCurrList = GetSpeciesList();

            for (int i=0;i<lCurrList.Count;i++)
            {
                if(_nameToSpciesData.ContainsKey(lCurrList[i]))
                {
                    String[] _fuelOxidizerfract = _nameToSpciesData[lCurrList[i]].Split(',');
                    double convertedVal = 0;
                    try
                    {
                        convertedVal = ICUtility.ConvertToDblICE(_fuelOxidizerfract[0]);
                        _totalBoundaryFuel += convertedVal;
                        convertedVal = ICUtility.ConvertToDblICE(_fuelOxidizerfract[1]);
                        _totalBoundaryOxidizer += convertedVal;

                     }
                    catch (FormatException)
                    {
                    }
                }

            }
            // Example reset for the Partial Premixed species: c8h18<iso> gets '1,0,0', o2
            // '0,0.233,0' and n2 '0,0.767,0', while c7h16 and ch4 are dropped. The oxidizer total
            // is then 0.233 + 0.767 = 1.0.
            if (_totalBoundaryFuel > 1.0 || _totalBoundaryOxidizer > 1.0 || _totalBoundaryFuel == 0 || _totalBoundaryOxidizer == 0)
            {
                _nameToSpciesData.Clear();
                for (int i = 0; i < lCurrList.Count; i++)
                {
                    if (i == 0)
                        _nameToSpciesData[lCurrList[i]] = "1,0,0";
                    else
                    {
                        if (lCurrList[i] == "n2")
                            _nameToSpciesData[lCurrList[i]] = "0,0.767,0";
                        else if (lCurrList[i] == "o2")
                            _nameToSpciesData[lCurrList[i]] = "0,0.233,0";
                    }
                }
            }
        }

        /// <summary>
        /// GetPatchList hands out the stored list itself, and SetPatchList replaces the stored
        /// reference with the caller's list.
        /// </summary>
        public void GetPatchList(out List<string> oList)
        {
           oList = _nameToPatchDescpt;
        }

        public void SetPatchList(List<string> iList)
        {
            _nameToPatchDescpt = iList;        
        }
        #endregion
        #endregion

        #region basic setting
        #region basic sttings UI Setup.
        /// <summary>
        /// Creates the basic-setting controls by position in the full property list from ICUtility
        /// (option 1), so that list must keep its order and hold at least fifteen names. Every name
        /// gets a label, and only 'Engine Speed' also gets a parameter check box.
        /// </summary>
        private void InitializeBasicsettingControls()
        {
            int comboIndex = 0;
           

            List<string> basicsettingPropertystring = ICUtility.getBasicsettingPropertystring(_nameToBasicSettingDescpt,1);
            List<string> listOfZone = new List<string>();


            comboIndex = 0;
            for (int i = 0; i < basicsettingPropertystring.Count; i++)
            {
                _idToLabel[basicsettingPropertystring[i]] = this.GetLabel(basicsettingPropertystring[i]);
                if(basicsettingPropertystring[i]== "Engine Speed")
                    _idToParaCheckBox[basicsettingPropertystring[i]] = _utility.GetCheckBox();

            }
            listOfZone.Clear();
            listOfZone.Add("Combustion");
            listOfZone.Add("Cold Flow");
            listOfZone.Add("Port Flow");
            // Entry 0 is the solution kind. It is set from ICUtility.getsolutionType() (1 Cold
            // Flow, 2 Port Flow, 3 Combustion) and disabled, so it only shows the kind.
            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
            if (ICUtility.getsolutionType() == 1)
            {
                ICUtility.setSelectedValue(_idToCombo[basicsettingPropertystring[comboIndex]], "Cold Flow");
            }
            else if (ICUtility.getsolutionType() == 2)
            {
                ICUtility.setSelectedValue(_idToCombo[basicsettingPropertystring[comboIndex]], "Port Flow");

            }
            else if (ICUtility.getsolutionType() == 3)
            {
                ICUtility.setSelectedValue(_idToCombo[basicsettingPropertystring[comboIndex]], "Combustion");
            }
            this._idToCombo[basicsettingPropertystring[comboIndex]].Enabled = false;
   
            
            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            listOfZone.Clear();
            listOfZone.Add("Sector");
            listOfZone.Add("Full Engine Full Cycle");
            listOfZone.Add("Full Engine IVC to EVO");
            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
            this._idToCombo[basicsettingPropertystring[comboIndex]].Enabled = false;
            Melmedex.UI.Toolkit.Drawing.Size mSize = new Melmedex.UI.Toolkit.Drawing.Size();
            mSize = _idToCombo[basicsettingPropertystring[comboIndex]].MaximumSize;
            mSize.Width = 2 * mSize.Width;
            
            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;
            listOfZone.Clear();
            listOfZone.Add("Yes");
            listOfZone.Add("No");

            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
            
            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            // Entry 3 is a numeric box defaulting to 1800. Entries 4 to 6 are Yes/No combos, entry
            // 7 chooses Time or Crank Angle, and entries 8 to 10 are numeric boxes defaulting to
            // 30, 720 and 1.3.
            _idToText[basicsettingPropertystring[comboIndex]] = this.GetTextBox("1800",true);

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToText[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
            
            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
            
            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
            

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            listOfZone.Clear();

            listOfZone.Add("Time");
            listOfZone.Add("Crank Angle");
            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
           
            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            _idToText[basicsettingPropertystring[comboIndex]] = this.GetTextBox("30",true);

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToText[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            _idToText[basicsettingPropertystring[comboIndex]] = this.GetTextBox("720",true);

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToText[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            _idToText[basicsettingPropertystring[comboIndex]] = this.GetTextBox("1.3",true);

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToText[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            
            // Entries 11 and 12 are non-numeric path boxes with Browse buttons. browse_Click1 and
            // browse_Click2 write to the boxes named 'ICE Chemkin File' and 'ICE Thermal Data
            // File', so those must be the names at these positions.
            _idToText[basicsettingPropertystring[comboIndex]] = this.GetTextBox("", false);

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToText[basicsettingPropertystring[comboIndex]];
            


            _idToButton[basicsettingPropertystring[comboIndex]] = this.GetButton("Browse");
            _idToButton[basicsettingPropertystring[comboIndex]].Click += new EventDelegate(browse_Click1);
            

            comboIndex++;



            _idToText[basicsettingPropertystring[comboIndex]] = this.GetTextBox("", false);

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToText[basicsettingPropertystring[comboIndex]];
            _idToButton[basicsettingPropertystring[comboIndex]] = this.GetButton("Browse");

            _idToButton[basicsettingPropertystring[comboIndex]].Click += new EventDelegate(browse_Click2);
            

            comboIndex++;

            listOfZone.Clear();
            listOfZone.Add("Yes");
            listOfZone.Add("No");

            _idToCombo[basicsettingPropertystring[comboIndex]] = this.GetCombo(listOfZone, 0);
            // The Yes/No combo at entry 13 re-lays the panel when it changes.
            // PopulateBasicsettingPanel reads _idToCombo["Deactivate Port"], so that name must be
            // one of the combo entries.
            _idToCombo[basicsettingPropertystring[comboIndex]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(portActivation_Changed);
            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToCombo[basicsettingPropertystring[comboIndex]];
            comboIndex++;

            _idToText[basicsettingPropertystring[comboIndex]] = this.GetTextBox("2",true);

            _idToInputControl[basicsettingPropertystring[comboIndex]] = _idToText[basicsettingPropertystring[comboIndex]];
            comboIndex++;



            _idToButton["Read Profile File"] = this.GetButton("Read Profile File");
            _idToButton["Read Profile File"].Click += new EventDelegate(readProfile_click);
            _idToButton["Profile Editor"] = this.GetButton("Profile Editor");
            _idToButton["Profile Editor"].Click += new EventDelegate(profileEditor_click);


        }

        void portActivation_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulateBasicsettingPanel();

        }
        /// <summary>
        /// Creates the controls and the panel, loads the stored values into the controls, then lays
        /// them out; the layout reads the Deactivate Port combo, so the values are loaded first.
        /// </summary>
        void InitializeBasicsettingPanel()
        {
            InitializeBasicsettingControls();
            _basicSettingPanel = new TableLayoutPanel();
            
            this.RefreshBasicSetting();
            this.PopulateBasicsettingPanel();
        }

        /// <summary>
        /// Clears and re-lays the basic-setting panel with only the properties that are visible for
        /// the current Deactivate Port choice, followed by the profile buttons.
        /// </summary>
        void PopulateBasicsettingPanel()
        {
            _basicSettingPanel.Controls.Clear();
            _basicSettingPanel.Rows.Clear();
            _basicSettingPanel.Columns.Clear();
            int rowCount = 16;
            
            // 100 / 17 in integer arithmetic gives 5 percent for each of the 17 rows added below.
            int rowHeight = 100 / (rowCount + 1);

            #region table layout
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();
            maxSize.Height = 625;
            maxSize.Width = 600;
            minSize.Height = 575;
            minSize.Width = 525;
            _basicSettingPanel.MaximumSize = maxSize;
            _basicSettingPanel.MinimumSize = minSize;

            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
            _basicSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 35);
            #endregion

            int columnIndex = 1;
            int rowIndex = 1;

            // The visible property list depends on the current Deactivate Port choice, so that
            // value is taken from the combo rather than from the stored settings.
            Dictionary<string, string> lTempProp = new Dictionary<string, string>(_nameToBasicSettingDescpt);
            lTempProp["Deactivate Port"] = _idToCombo["Deactivate Port"].Text;
            List<string> basicsettingPropertystring = ICUtility.getBasicsettingPropertystring(lTempProp,0);
            // The two file entries are not laid out here; their boxes still exist and are saved by
            // CreateBasicSettingDictionary.
            if (basicsettingPropertystring.Contains("ICE Chemkin File"))
                basicsettingPropertystring.Remove("ICE Chemkin File");

            if (basicsettingPropertystring.Contains("ICE Thermal Data File"))
                basicsettingPropertystring.Remove("ICE Thermal Data File");


            for (var i = 0; i <= rowCount; i++)
                _basicSettingPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);

            // Read as (row, column): each property takes one row, with its label in column 1, its
            // input in column 2 and any parameter check box in column 3. Example: with 12
            // properties the rows are 1 to 12, and the two profile buttons go in row 13, columns 1
            // and 2.
            for (int i = 0; i < basicsettingPropertystring.Count; i++)
            {
                _basicSettingPanel.Controls.Add(_idToLabel[basicsettingPropertystring[i]], i + 1, rowIndex);
                _basicSettingPanel.Controls.Add(_idToInputControl[basicsettingPropertystring[i]], i + 1, rowIndex + 1);
                if(_idToParaCheckBox.ContainsKey(basicsettingPropertystring[i]))
                _basicSettingPanel.Controls.Add(_idToParaCheckBox[basicsettingPropertystring[i]], i + 1, rowIndex + 2);
            }
            _basicSettingPanel.Controls.Add(_idToButton["Read Profile File"], basicsettingPropertystring.Count + 1, rowIndex);
            _basicSettingPanel.Controls.Add(_idToButton["Profile Editor"], basicsettingPropertystring.Count + 1, rowIndex + 1);
        }

        /// <summary>
        /// Writes the chosen path into the chemistry file box and rebuilds the initialization
        /// table, because that file decides the species rows. The rebuild also runs when the browse
        /// is cancelled.
        /// </summary>
        void browse_Click1(object sender, EventArgs args)
        {
            String filePath = ICUtility.BrowseFile("Select Chemkin File:", "");
            if(!String.IsNullOrEmpty(filePath))
            {
                _idToText["ICE Chemkin File"].Text = filePath;               
            }
            PopulateInitializationPropertiesPanel();
        }
        /// <summary>
        /// Sets the path box only; unlike browse_Click1, it does not rebuild the initialization
        /// table.
        /// </summary>
        public void SetChemkinFilePath(String lPath)
        {
            if (_idToText.ContainsKey("ICE Chemkin File"))
            {
                _idToText["ICE Chemkin File"].Text = lPath;
            }
        }
        void browse_Click2(object sender, EventArgs args)
        {
            String filePath = ICUtility.BrowseFile("Select Thermal Data File:", "");
            if (!String.IsNullOrEmpty(filePath))
            {
                _idToText["ICE Thermal Data File"].Text = filePath;
            }
        }
        /// <summary>
        /// Ignores a null or empty path, so the box keeps its current text.
        /// </summary>
        public void SetThermDataFilePath(String lPath)
        {
            if (String.IsNullOrEmpty(lPath))
                return;
            if (_idToText.ContainsKey("ICE Thermal Data File"))
            {
                _idToText["ICE Thermal Data File"].Text = lPath;
            }
        }
        /// <summary>
        /// Rebuilds the basic settings from the controls of the properties visible for the current
        /// Deactivate Port choice. Stored entries for hidden properties are dropped. A property
        /// with a parameter check box also gets '&lt;name&gt;|Parameter' set to 'Checked' or
        /// 'UnChecked'.
        /// </summary>
        void CreateBasicSettingDictionary()
        {
            Dictionary<string, string> lTempProp = new Dictionary<string, string>(_nameToBasicSettingDescpt);
            lTempProp["Deactivate Port"] = _idToCombo["Deactivate Port"].Text;
            List<string> lCurrProp = ICUtility.getBasicsettingPropertystring(lTempProp,0);
            _nameToBasicSettingDescpt.Clear();
            for (int i = 0; i < lCurrProp.Count; i++)
            {
                Control ctrl = _idToInputControl[lCurrProp[i]];
                if(ctrl is TextBox)
                 {
                     TextBox lTempTextBox = (TextBox)ctrl;
                     _nameToBasicSettingDescpt[lCurrProp[i]] = lTempTextBox.Text;
                 
                }
                else if(ctrl is ComboBox)
                {
                    ComboBox lTempCombo = (ComboBox)ctrl;
                     _nameToBasicSettingDescpt[lCurrProp[i]] = lTempCombo.Text;
                 
                }
                if (_idToParaCheckBox.ContainsKey(lCurrProp[i]))
                {
                    if (_idToParaCheckBox[lCurrProp[i]].CheckState == CheckState.Checked)
                    {
                        _nameToBasicSettingDescpt[lCurrProp[i] + "|Parameter"] = "Checked";
                   }
                   else
                   {
                        _nameToBasicSettingDescpt[lCurrProp[i] + "|Parameter"] = "UnChecked";
                   }
                }
            }
        }
        /// <summary>
        /// Pushes each stored basic setting into its text box or combo; keys without an input
        /// control are skipped. With no stored settings, the control defaults stay.
        /// </summary>
        void RefreshBasicSetting()
        {
            if (_nameToBasicSettingDescpt.Count == 0)
            {
                return;
            }

            foreach (string currKey in _nameToBasicSettingDescpt.Keys)
            {
                if (_idToInputControl.ContainsKey(currKey))
                {

                    Control ctrl = _idToInputControl[currKey];
                    if (ctrl is TextBox)
                    {
                        TextBox lTempTextBox = (TextBox)ctrl;
                        lTempTextBox.Text = _nameToBasicSettingDescpt[currKey];
                    }
                    else if (ctrl is ComboBox)
                    {
                        ComboBox lTempCombo = (ComboBox)ctrl;
                        ICUtility.setSelectedValue(ctrl, _nameToBasicSettingDescpt[currKey]);
                    }
                }


                // Example: 'Engine Speed|Parameter' set to 'Checked' splits to 'Engine Speed' and
                // ticks that box; any other value unticks it.
                if (currKey.Contains("Parameter"))
                {
                    String[] lValueArr = currKey.Split('|');
                    if (_idToParaCheckBox.ContainsKey(lValueArr[0]))
                    {
                        if (_nameToBasicSettingDescpt[currKey] == "Checked")
                        {
                            _idToParaCheckBox[lValueArr[0]].CheckState = CheckState.Checked;
                        }
                        else
                        {
                            _idToParaCheckBox[lValueArr[0]].CheckState = CheckState.Unchecked;
                        }
                    }
                }

            }
        }
        #endregion
        #endregion

        #region  solution Control
        /// <summary>
        /// Solution Control tab: an inner tab control holding the save-case, equation and adaptive
        /// page and the summary chart page.
        /// </summary>
        TableLayoutPanel InitiliazeSolutionControlPanel()
        {
            int comboIndex;
            int rowIndex;
            int rowCount = 2;
            int rowHeight = 100 / rowCount;


            #region table layout
            TableLayoutPanel mdSettingPanel = new TableLayoutPanel();
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();
            maxSize.Height = 815;
            maxSize.Width = 780;
            minSize.Height = 525;
            minSize.Width = 550;
            mdSettingPanel.MaximumSize = maxSize;
            mdSettingPanel.MinimumSize = minSize;
            mdSettingPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            mdSettingPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            
            #endregion


            _solutionControlTab = new TabControl();                       
            Tab solutionControlTab = new Tab("Solution Control");
            solutionControlTab.SetControl(InitializeSaveCasePanel());
            _solutionControlTab.Tabs.Add(solutionControlTab);
            Tab solutionSummaryTab = new Tab("Solution Summary");
            solutionSummaryTab.SetControl(InitializeSolutionSummaryPanel());
            _solutionControlTab.Tabs.Add(solutionSummaryTab);
                        
            mdSettingPanel.Controls.Add(this._solutionControlTab, 0,0);
            return mdSettingPanel;
        }

        /// <summary>
        /// Builds the Solution Summary page. The curve check list sits in the narrow column beside
        /// the chart view in the middle row. One chart curve and one check-list entry are added per
        /// profile, and for solution type 3 an injection curve and a spark curve follow.
        /// </summary>
        private TableLayoutPanel InitializeSolutionSummaryPanel()
        {
            int comboIndex;
            int rowIndex;
            int rowCount = 8;
            int rowHeight = 100 / rowCount;

            TableLayoutPanel summaryPanel = new TableLayoutPanel();
            _summaryView = new SceneGraphView("GraphicsDispaly");
            _summarryChart = new SummaryChart();

            this._summaryView.Bind = _summarryChart.Create();

            _summChkList = new CheckedListBox();
            _summChkList.ItemChecked += new CheckedListBoxItemCheckedEventDelegate(summaryChk_Clicked);
            
            
            
            summaryPanel.Columns.Add(TableLayoutSizeType.Percent, 15);
            summaryPanel.Columns.Add(TableLayoutSizeType.Percent, 85);
            
            summaryPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
            summaryPanel.Rows.Add(TableLayoutSizeType.Percent, 65);
            summaryPanel.Rows.Add(TableLayoutSizeType.Percent, 25);

            summaryPanel.Controls.Add(_summChkList, 1, 0);
            summaryPanel.Controls.Add(_summaryView.Control,1,1);

            _summaryView.Control.KeyPress += new KeyPressEventDelegate(Summary_KeyPress);

            List<String> lValveProfile = new List<String>();
            List<String> lProfileList = new List<string>();

            ICUtility.getVlaveProfileNames(ref lValveProfile);
            List<String> lProfOnlyList = ICUtility.GetOnlyProfileList();
            // Curve order: the piston profile when it is present, then TIMESTEP, then each valve
            // profile not already listed.
            if (lProfOnlyList.Contains("icpistonprofile"))
                lProfileList.Add("icpistonprofile");
            lProfileList.Add("TIMESTEP");
            for (int i = 0; i < lValveProfile.Count; i++)
            {
                if (!lProfileList.Contains(lValveProfile[i]))
                    lProfileList.Add(lValveProfile[i]);
            }

            String currentPropName = "icpistonprofile angle";
            String currentProfValue = "icpistonprofile lift";
            List<double> angleValueList = new List<double>();
            List<double> currProfileValue = new List<double>();

            for (int i = 0; i < lProfileList.Count; i++)
            {
                angleValueList.Clear();
                currProfileValue.Clear();
                // Quotes are stripped from profile names. The data series are named '<name> angle'
                // and '<name> lift', while TIMESTEP uses 'TIMESTEP Angle' and 'TIMESTEP Size'.
                string lCurrName = lProfileList[i].Replace("\"", "");
                if (lCurrName != "TIMESTEP")
                {
                    currentPropName = lCurrName + " angle";
                    currentProfValue = lCurrName + " lift";
                }
                else
                {
                    currentPropName = "TIMESTEP Angle";
                    currentProfValue = "TIMESTEP Size";
                }

                ICUtility.GetProfileDataFromName(currentPropName, ref angleValueList);
                ICUtility.GetProfileDataFromName(currentProfValue, ref currProfileValue);
                _summarryChart.AddValvenProfile(lCurrName, angleValueList, currProfileValue);
                ListBoxItem item = new ListBoxItem();
                item.Text = lCurrName;
                _summChkList.Items.Add(item);


            }
            // The injection and spark curves are built after the profiles, because both take their
            // height from the chart's largest Y value so far.
            if (ICUtility.getsolutionType() == 3)
            {
                angleValueList.Clear();
                currProfileValue.Clear();
                GetInjectionSumProfile(ref angleValueList, ref currProfileValue);
                _summarryChart.AddValvenProfile("injection", angleValueList, currProfileValue);
                _summChkList.Items.Add("injection");
                angleValueList.Clear();
                currProfileValue.Clear();
                GetSparkSumProfile(ref angleValueList, ref currProfileValue);
                _summarryChart.AddValvenProfile("spark", angleValueList, currProfileValue);
                _summChkList.Items.Add("spark");
            }
              // Removes the spark entry again for a CI engine or when there are no sparks.
              RefreshSparkCheckListWithEngineType();



            return summaryPanel;
        }

        /// <summary>
        /// Pressing F or f resets the chart's visible range.
        /// </summary>
        void Summary_KeyPress(object sender, KeyPressEventArgs args)
        {
            if (args.Character == 'F' || args.Character == 'f')
            {
                if (_summarryChart != null)
                {
                    _summarryChart.ResetRange();
                }

            }


        }
        void summaryChk_Clicked(object sender, CheckedListBoxItemCheckedEventArgs args)
        {

            CreatesSummaryCharts();
            
        }

        /// <summary>
        /// Detaches every curve, attaches one curve for each checked check-list item by its text,
        /// then resets the range so the view fits what is shown.
        /// </summary>
        private void CreatesSummaryCharts()
        {
            
            _summarryChart.ClearAttachedVariable();
            for (int i = 0; i < _summChkList.CheckedIndices.Length;i++ )
            {
                _summarryChart.AttachValvenProfile(_summChkList.Items[_summChkList.CheckedIndices[i]].Text);
            }
            _summarryChart.ResetRange();
        }

        /// <summary>
        /// Turns each injection's Start CA to End CA range into points every 0.25 degrees, all at
        /// the chart's current largest Y value, so each injection appears as a flat bar. Example:
        /// Start CA 10 and End CA 11 give 10, 10.25, 10.5, 10.75 and 11. An end below the start
        /// gives no points, and an injection whose angles fail to convert is skipped.
        /// </summary>
        private void GetInjectionSumProfile(ref List<double> oAngle, ref List<double> oInj)
        {
            double max = _summarryChart.GetMaxYValue();
            oAngle.Clear();
            oInj.Clear();
            foreach (string inj in _nameToInjectionDescpt.Keys)
            {
                string begAngle = "";
                string EndAngle = "";
                _utility.GetPropertyValueFromPropertyDictionary(_nameToInjectionDescpt[inj], "Start CA", ref begAngle);
                _utility.GetPropertyValueFromPropertyDictionary(_nameToInjectionDescpt[inj], "End CA", ref EndAngle);
                double lstartAngle = 0;
                double lendAngle = 0;
                try
                {
                    lstartAngle = ICUtility.ConvertToDblICE(begAngle);
                    lendAngle = ICUtility.ConvertToDblICE(EndAngle);
                }
                catch (Exception argEx)
                {
                    continue;
                }

                for (double dval = lstartAngle; dval <= lendAngle; dval += 0.25)
                {
                    oAngle.Add(dval);
                    oInj.Add(max);
                }
            }
        }
        /// <summary>
        /// Builds the spark bars in the same way, from each spark's Start Crank Angle and a span
        /// derived from its Duration and the engine speed from ICUtility.getRPM(). Returns empty
        /// lists when the chart does not exist yet.
        /// </summary>
        private void GetSparkSumProfile(ref List<double> oAngle, ref List<double> oSpark)
        {
            if (_summarryChart == null)
            {
                return;
            }
            
            double max = _summarryChart.GetMaxYValue();
            double rpm = ICUtility.getRPM();

            oAngle.Clear();
            oSpark.Clear();
            foreach (string inj in _nameToSparkDescpt.Keys)
            {
                string begAngle = "";
                string EndAngle = "";
                _utility.GetPropertyValueFromPropertyDictionary(_nameToSparkDescpt[inj], "Start Crank Angle", ref begAngle);
                _utility.GetPropertyValueFromPropertyDictionary(_nameToSparkDescpt[inj], "Duration", ref EndAngle);
                double lstartAngle = 0;
                double lendAngle = 0;
                double lDelta = 0;
                try
                {
                    lstartAngle = ICUtility.ConvertToDblICE(begAngle);
                    lendAngle = ICUtility.ConvertToDblICE(EndAngle);
                }
                catch (Exception argEx)
                {
                    continue;
                }

                // 6 × rpm treats Duration as seconds and converts it to crank degrees (360 degrees
                // per revolution, 60 seconds per minute). Example: rpm 1800 and Duration 0.0005
                // give 5.4 degrees, so from a start of 700 the points run 700, 700.25 … 705.25, 22
                // in all. Spans under 2 degrees are widened to 2.
                double lduration = 6 * rpm * lendAngle;
                if (lduration < 2.0)
                    lduration = 2.0;
                lDelta = lstartAngle + lduration;

                for (double dval = lstartAngle; dval <= lDelta; dval += 0.25)
                {
                    oAngle.Add(dval);
                    oSpark.Add(max);
                }

            }
        }

        /// <summary>
        /// Counts the distinct numeric injection start angles. Their original texts, each followed
        /// by a comma, are stored under 'Flamelete Parameters', and one more than the count is
        /// stored as 'Number of Unsteady Flamelet'; the flamelet panel is resized to that number.
        /// Example: starts '10', '10.0' and '20' parse to 10, 10 and 20, so the text is '10,20,'
        /// and the number is 3. This runs on every injection change, whatever the species model.
        /// </summary>
        private void RefreshInjectionFlamemletsDUFL()
        {
            List<double> lFlameletParam = new List<double>();
            string lFlameletZone = "";
            foreach (string inj in _nameToInjectionDescpt.Keys)
            {
                string begAngle = "";
                _utility.GetPropertyValueFromPropertyDictionary(_nameToInjectionDescpt[inj], "Start CA", ref begAngle);
             
                // As in the summary code, an injection with a non-numeric start angle is skipped.
                double lstartAngle = 0;
                try
                {
                    lstartAngle = ICUtility.ConvertToDblICE(begAngle);
                }
                catch (Exception argEx)
                {
                    continue;
                }
                              
                if (!lFlameletParam.Contains(lstartAngle))
                {
                    lFlameletParam.Add(lstartAngle);
                    lFlameletZone += begAngle + ",";
                }

            }
            _nameToSpciesDescpt["Flamelete Parameters"] = lFlameletZone;
            _nameToSpciesDescpt["Number of Unsteady Flamelet"] = (lFlameletParam.Count + 1).ToString();
            _flameleteParamPanel.RefreshFlameletPanel(lFlameletParam.Count + 1);
        }

        /// <summary>
        /// Replaces the injection curve, reloads the TIMESTEP curve and reattaches the checked
        /// curves. Does nothing while the chart does not exist.
        /// </summary>
        private void RefreshInjectionSummary()
        {
            if (_summarryChart == null)
            {
                return;
            }
           
            List<double> angleValueList = new List<double>();
            List<double> currProfileValue = new List<double>();
            angleValueList.Clear();
            currProfileValue.Clear();
            GetInjectionSumProfile(ref angleValueList, ref currProfileValue);
           
            _summarryChart.AddValvenProfile("injection", angleValueList, currProfileValue);
            RefreshTimeStepSummary();
            CreatesSummaryCharts();
        }

        /// <summary>
        /// Reloads the TIMESTEP curve from the profile data, which ICESetDefaultTimeSteps may have
        /// just changed in UpdateInjectionRelatedProperties.
        /// </summary>
        private void RefreshTimeStepSummary()
        {
            String currentPropName;
            String currentProfValue;
            List<double> angleValueList = new List<double>();
            List<double> currProfileValue = new List<double>();
            currentPropName = "TIMESTEP Angle";
                currentProfValue = "TIMESTEP Size";
            

            ICUtility.GetProfileDataFromName(currentPropName, ref angleValueList);
            ICUtility.GetProfileDataFromName(currentProfValue, ref currProfileValue);
            _summarryChart.AddValvenProfile("TIMESTEP", angleValueList, currProfileValue);
        }
        /// <summary>
        /// Syncs the spark check-list entry, then replaces the spark curve: for an SI engine it is
        /// rebuilt from the sparks, for any other engine it is set empty. Ends by reattaching the
        /// checked curves.
        /// </summary>
        private void RefreshSparkSummary()
        {
            if (_summarryChart == null)
            {
                return;
            }
            RefreshSparkCheckListWithEngineType();
            List<double> angleValueList = new List<double>();
            List<double> currProfileValue = new List<double>();
            angleValueList.Clear();
            currProfileValue.Clear();
            if (this._idToCombo["Engine Type"].Text == "SI Engine")
                GetSparkSumProfile(ref angleValueList, ref currProfileValue);
            _summarryChart.AddValvenProfile("spark", angleValueList, currProfileValue);
            CreatesSummaryCharts();
        }

        /// <summary>
        /// For a CI engine or when there are no sparks, removes the first 'spark' entry from the
        /// check list; otherwise adds one when none is present. The null check lets it run before
        /// the summary page exists.
        /// </summary>
        private void RefreshSparkCheckListWithEngineType()
        {

            if (this._summChkList == null)
                return;
            if ((this._idToCombo["Engine Type"].Text == "CI Engine") || _nameToSparkDescpt.Count==0)
            {
                for (int i = 0; i < this._summChkList.Items.Count; i++)
                {
                    if (this._summChkList.Items[i].Text == "spark")
                    {
                        this._summChkList.Items.RemoveAt(i);
                        break;
                    }
                }
                return;
            }
            else
            {
                bool found = false;
                for (int i = 0; i < this._summChkList.Items.Count; i++)
                {
                    if (this._summChkList.Items[i].Text == "spark")
                    {
                        found = true;
                        break;
                    }

                }
                if (!found)
                    this._summChkList.Items.Add("spark");
            }
           
            
        }
        #endregion
        #region equation events
        /// <summary>
        /// Builds the Solution Control page: the save-case grid, the equation-event grid with its
        /// reset button and the adaptive time-step group, then fills all three from
        /// _nameToSolutionControl.
        /// </summary>
        TableLayoutPanel InitializeSaveCasePanel()
        {
            int comboIndex;
            int rowIndex;
            int rowCount = 8;
            int rowHeight = 100 / rowCount;

            TableLayoutPanel saveCasePanel = new TableLayoutPanel();
            saveCasePanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            saveCasePanel.Columns.Add(TableLayoutSizeType.Percent,55);
            saveCasePanel.Columns.Add(TableLayoutSizeType.Percent, 15);


            saveCasePanel.Rows.Add(TableLayoutSizeType.Percent, 5);
            saveCasePanel.Rows.Add(TableLayoutSizeType.Percent, 40);            
            saveCasePanel.Rows.Add(TableLayoutSizeType.Percent, 40);
            saveCasePanel.Rows.Add(TableLayoutSizeType.Percent, 15);

            _gridViewSave = new GridView();
            _gridViewEqn = new GridView();
            // Only the save grid opens the right-click menu. The three items share menuitem_click,
            // which tells them apart by their text.
            this._gridViewSave.MouseDown += new MouseEventDelegate(gridView_mousedown);
            this._gridViewEqn.AfterCellEdit += new GridViewCellEditEventDelegate(gridViewEqn_Changed);
            this._rightclickMenu.Visible = false;
            MenuItem insertRowBelow = new MenuItem();
            insertRowBelow.Text = "Insert Row Below";
            insertRowBelow.Clicked += new MenuItemClickEventDelegate(menuitem_click);
            this._rightclickMenu.Items.Add(insertRowBelow);
            MenuItem insertRowAbove = new MenuItem();
            insertRowAbove.Text = "Insert Row Above";
            insertRowAbove.Clicked += new MenuItemClickEventDelegate(menuitem_click);
            this._rightclickMenu.Items.Add(insertRowAbove);
            MenuItem deleteRowAbove = new MenuItem();
            deleteRowAbove.Text = "Delete Row";
            deleteRowAbove.Clicked += new MenuItemClickEventDelegate(menuitem_click);
            this._rightclickMenu.Items.Add(deleteRowAbove);

            _idToButton["Reset Equation"] = _utility.GetButton("Reset Equation Events");
            _idToButton["Reset Equation"].Click += new EventDelegate(resetEqn_Click);

            saveCasePanel.Controls.Add(InitializeSaveCaseGroupBox(), 1, 0);
            saveCasePanel.Controls.Add(InitializeEqautionGroupBox(), 1, 1,1,2);
            saveCasePanel.Controls.Add(InitializeAdaptiveTSGroupBox(), 2, 0, 1, 2);
            
            // The grids and the adaptive table are filled only after their group boxes have placed
            // the controls.
            PopulateGridViewSaveData();
            PopulateGridViewEqn();
            PopulateAdaptioveTSPanel();



            return saveCasePanel;
        }

    
       

        
       
        GroupBox InitializeSaveCaseGroupBox()
        {
            GroupBox lGroupBox = new GroupBox(Message.Format("Save Case/Data"));
            TableLayoutPanel lTablePanel = new TableLayoutPanel();
            lTablePanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            lTablePanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            lTablePanel.Controls.Add(_gridViewSave, 0, 0);
            lGroupBox.SetControl(lTablePanel);
            return lGroupBox;
        }
        GroupBox InitializeEqautionGroupBox()
        {
            GroupBox lGroupBox = new GroupBox(Message.Format("Equation Events"));
            TableLayoutPanel lTablePanel = new TableLayoutPanel();
            lTablePanel.Columns.Add(TableLayoutSizeType.Percent, 70);
            lTablePanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            lTablePanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            lTablePanel.Controls.Add(_gridViewEqn, 0, 0);
            lTablePanel.Controls.Add(_idToButton["Reset Equation"], 0, 1);
            lGroupBox.SetControl(lTablePanel);
            return lGroupBox;
        }
        /// <summary>
        /// Creates the adaptive time-step controls for all five properties: a Yes/No toggle and
        /// four numeric boxes. Each is registered in _idToInputControl so that saveAdaptiveTS can
        /// read it, even while hidden.
        /// </summary>
        GroupBox InitializeAdaptiveTSGroupBox()
        {
            GroupBox lGroupBox = new GroupBox(Message.Format("Adaptive Time Step"));
            _adaptiveTSPanel = new TableLayoutPanel();
            List<String> basicsettingPropertystring = GetAdaptiveTS(1);
            List<string> listOfZone = new List<string>();
            listOfZone.Clear();
            listOfZone.Add("Yes");
            listOfZone.Add("No");


            _idToLabel[basicsettingPropertystring[0]] = this.GetLabel(basicsettingPropertystring[0]);
            _idToCombo[basicsettingPropertystring[0]] = this.GetCombo(listOfZone, 0);
            this._idToCombo[basicsettingPropertystring[0]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(adptiveTS_Changed);
            _idToInputControl[basicsettingPropertystring[0]] = _idToCombo[basicsettingPropertystring[0]];
            for (int i = 1; i < basicsettingPropertystring.Count; i++)
            {
                _idToLabel[basicsettingPropertystring[i]] = this.GetLabel(basicsettingPropertystring[i]);
                _idToText[basicsettingPropertystring[i]] = this.GetTextBox(basicsettingPropertystring[i], true);
                
                _idToInputControl[basicsettingPropertystring[i]] = _idToText[basicsettingPropertystring[i]];

            }
            // All five adaptive keys must already be in _nameToSolutionControl; the indexer throws
            // KeyNotFoundException otherwise. The text boxes start with the property name as their
            // text, which is overwritten here.
            this._idToCombo[basicsettingPropertystring[0]].setItem(_nameToSolutionControl[basicsettingPropertystring[0]]);
            for (int i = 1; i < basicsettingPropertystring.Count; i++)
            {
                 _idToText[basicsettingPropertystring[i]].Text=_nameToSolutionControl[basicsettingPropertystring[i]];
    

            }
            lGroupBox.SetControl(_adaptiveTSPanel);
            return lGroupBox;
        }

        private void adptiveTS_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulateAdaptioveTSPanel();
        }

        /// <summary>
        /// Re-lays the adaptive group from GetAdaptiveTS(0). With the toggle at No only its row is
        /// shown; with Yes the four limits follow. Seven rows of 14 percent each (100 / 7 in
        /// integer arithmetic). Read as (row, column), each label is in column 0 and its input in
        /// column 1, starting at row 1.
        /// </summary>
        private void PopulateAdaptioveTSPanel()
        {
            List<String> basicsettingPropertystring = GetAdaptiveTS(0);
            _adaptiveTSPanel.Controls.Clear();
            _adaptiveTSPanel.Rows.Clear();
            _adaptiveTSPanel.Columns.Clear();
            _adaptiveTSPanel.Columns.Add(TableLayoutSizeType.Percent, 65);
            _adaptiveTSPanel.Columns.Add(TableLayoutSizeType.Percent, 35);
            int rowCount = 6;
            int rowHeight = 100 / (rowCount + 1);

            for (var i = 0; i <= rowCount; i++)
                _adaptiveTSPanel.Rows.Add(TableLayoutSizeType.Percent, rowHeight);
            for (int i = 0; i < basicsettingPropertystring.Count; i++)
            {
                _adaptiveTSPanel.Controls.Add(_idToLabel[basicsettingPropertystring[i]], i + 1, 0);
                _adaptiveTSPanel.Controls.Add(_idToInputControl[basicsettingPropertystring[i]], i + 1, 1);
            }

        }
        /// <summary>
        /// Returns all five adaptive keys for 1. For 0 it returns only the keys shown right now,
        /// which means reading the toggle combo, so the combo must already be built.
        /// </summary>
        private List<string> GetAdaptiveTS(int iAllProp = 0)
        {
            List<string> controlEventPropertyList = new List<string>();
            if (iAllProp == 1)
            {
                controlEventPropertyList.Add("AdaptiveTSEnabled");
                controlEventPropertyList.Add("maxCAStepSize");
                controlEventPropertyList.Add("minCAStepSize");
                controlEventPropertyList.Add("TSIncThreshold");
                controlEventPropertyList.Add("TSDecThreshold");

            }
            else
            {
                controlEventPropertyList.Add("AdaptiveTSEnabled");
                if (this._idToCombo["AdaptiveTSEnabled"].Text == "Yes")
                {
                    controlEventPropertyList.Add("maxCAStepSize");
                    controlEventPropertyList.Add("minCAStepSize");
                    controlEventPropertyList.Add("TSIncThreshold");
                    controlEventPropertyList.Add("TSDecThreshold");
                }
            }
            return controlEventPropertyList;

        }

        /// <summary>
        /// Clears the equation-changed flag, so the rebuild in RefreshControlEvents shows stored
        /// and computed values instead of the cached grid edits.
        /// </summary>
        void resetEqn_Click(object sender, EventArgs args)
        {
            ICUtility.setEqnChFlag(false);
            RefreshControlEvents();
        }
        /// <summary>
        /// Recomputes the PDF, Premix and Inert equation entries from the current models, sparks
        /// and crank angle, then rebuilds the grid. Returns early before the grid exists and for
        /// solution types other than 3.
        /// </summary>
        public void RefreshControlEvents()
        {
            if(_gridViewEqn==null)
                return;
            if (ICUtility.getsolutionType() != 3)
                return;
            RefreshPDFEqn();
            RefreshCnGEqn();
            RefreshInertEqn();
            PopulateEqationList();
        }
        /// <summary>
        /// Adds 'EQN|PDF' for SI with Partial Premixed, or CI with Diesel Unsteady Flamelet. It
        /// starts at the crank angle that ICUtility reads from the settings file and has no end
        /// ('#f'); for example, 570 gives '570,#f'. Any other pairing removes the entry.
        /// </summary>
        private void RefreshPDFEqn()
        {
            if (ICUtility.getsolutionType() != 3)
                return;
            double lCurrCrankAngle = 0;
            
            ICUtility.GetCrankAngleFromDysettingFile(ref lCurrCrankAngle);
            if (this._idToCombo["Engine Type"].Text == "SI Engine" && this._idToCombo["Species Model"].Text == "Partial Premixed")
            {
                _nameToSolutionControl["EQN|PDF"] = lCurrCrankAngle.ToString() + ",#f";
            }
            else if (this._idToCombo["Engine Type"].Text == "CI Engine" && this._idToCombo["Species Model"].Text == "Diesel Unsteady Flamelet")
            {
                _nameToSolutionControl["EQN|PDF"] = lCurrCrankAngle.ToString() + ",#f";
            }
            else
            {
                if (_nameToSolutionControl.ContainsKey("EQN|PDF"))
                {
                    _nameToSolutionControl.Remove("EQN|PDF");
                }

            }
        }
        /// <summary>
        /// Adds 'EQN|Inert', starting at the current crank angle, while the inert panel reports an
        /// inert model; otherwise removes it.
        /// </summary>
        private void RefreshInertEqn()
        {
            if (ICUtility.getsolutionType() != 3)
                return;
            double lCurrCrankAngle = 0;

            ICUtility.GetCrankAngleFromDysettingFile(ref lCurrCrankAngle);
            if (isInert())
            {
                _nameToSolutionControl["EQN|Inert"] = lCurrCrankAngle.ToString() + ",#f";
            }
            else
            {
                if (_nameToSolutionControl.ContainsKey("EQN|Inert"))
                {
                    _nameToSolutionControl.Remove("EQN|Inert");
                }

            }
        }
        /// <summary>
        /// Manages 'EQN|Premix' for SI with Partial Premixed. With no sparks it starts at the
        /// current crank angle; otherwise it starts one degree before the earliest parsable spark
        /// start. Example: sparks at 700 and 710 give '699,#f'. Any other pairing removes the
        /// entry.
        /// </summary>
        private void RefreshCnGEqn()
        {
            if (ICUtility.getsolutionType() != 3)
                return;
            double lCurrCrankAngle = 0;

            ICUtility.GetCrankAngleFromDysettingFile(ref lCurrCrankAngle);
            if (this._idToCombo["Engine Type"].Text == "SI Engine" && this._idToCombo["Species Model"].Text == "Partial Premixed")
            {
                if (this._nameToSparkDescpt.Count == 0)
                {

                    _nameToSolutionControl["EQN|Premix"] = lCurrCrankAngle.ToString() + ",#f";
                }
                else
                {
                    // The Premix event starts one degree before the earliest spark; 720 is the
                    // starting bound for that minimum. An earliest spark below 1 degree is wrapped
                    // as 720 + angle before the 1 is subtracted, e.g. 0.5 gives 719.5.
                    double lCurrAngle = 720;
                    foreach (string inj in _nameToSparkDescpt.Keys)
                    {
                        string currAng = "";
                        _utility.GetPropertyValueFromPropertyDictionary(_nameToSparkDescpt[inj], "Start Crank Angle", ref currAng);
                        double lCurrddAngle = 0;                  
                        try
                        {
                            lCurrddAngle = ICUtility.ConvertToDblICE(currAng);
                        }
                        catch (Exception argEx)
                        {
                            // A spark whose start angle cannot be parsed is skipped. If every
                            // spark is skipped, the minimum stays 720 and the event starts at 719.
                            continue;
                        }
                        if (lCurrAngle > lCurrddAngle)
                        {
                            lCurrAngle = lCurrddAngle;
                        }
                     }
                    if (lCurrAngle - 1 < 0)
                    {
                        lCurrAngle = 720 + lCurrAngle;
                    }
                    
                    _nameToSolutionControl["EQN|Premix"] = (lCurrAngle - 1).ToString() + ",#f";

                }
            }
            else
            {
                if (_nameToSolutionControl.ContainsKey("EQN|Premix"))
                {
                    _nameToSolutionControl.Remove("EQN|Premix");
                }

            }
        }
        /// <summary>
        /// First caches every grid row as 'start,end' under 'EQN|' plus its name, writing '#f' for
        /// any field that is not a number. Then clears the grid and writes one row for each 'EQN|'
        /// key in _nameToSolutionControl.
        /// </summary>
        private void PopulateEqationList()
        {
            if (_gridViewEqn == null)
                return;
            for (int i = 0; i < _gridViewEqn.RowCount; i++)
            {
                GridViewTextCell lCurrSmallData = (GridViewTextCell)_gridViewEqn.Cells[i,0];
                String key = lCurrSmallData.Text;
                string value = "";
                lCurrSmallData = (GridViewTextCell)_gridViewEqn.Cells[i, 1];
                if (ICUtility.isNumber(lCurrSmallData.Text))
                {
                    value = value + lCurrSmallData.Text + ",";
                }
                else
                    value += "#f,";
                lCurrSmallData = (GridViewTextCell)_gridViewEqn.Cells[i, 2];
                if (ICUtility.isNumber(lCurrSmallData.Text))
                {
                    value = value + lCurrSmallData.Text;

                }
                else
                    value += "#f";
                // Example: row 'PDF' with start '570' and an empty end is cached as 'EQN|PDF' =
                // '570,#f'.
                _tempEqnEventDictionary["EQN|" + key] = value;
            }

            // Rows are rebuilt from the solution-control keys, so an equation removed there
            // disappears from the grid even if it was cached.
            _gridViewEqn.Rows.Clear();
            int Rowcounter = 0;
            foreach (String key in _nameToSolutionControl.Keys)
            {
                if (key.Contains("EQN|"))
                {
                    String[] currData = key.Split('|');
                    GridViewTextCell lCurrSmallData = new GridViewTextCell();
                    lCurrSmallData.ReadOnly = true;
                    lCurrSmallData.Text = currData[1];

                    _gridViewEqn.Cells.SetCell(Rowcounter, 0, lCurrSmallData);

                    // The cached grid text is used only while the equation-changed flag is set;
                    // otherwise the stored or newly computed value is shown. '#f' fields are not
                    // numbers, so they show as empty cells.
                    if (_tempEqnEventDictionary.ContainsKey(key) && ICUtility.getEqnChFlag())
                        currData = _tempEqnEventDictionary[key].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    else
                        currData = _nameToSolutionControl[key].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    lCurrSmallData = new GridViewTextCell();
                    lCurrSmallData.ReadOnly = false;
                    if (ICUtility.isNumber(currData[0]))
                       lCurrSmallData.Text = currData[0];
                    else lCurrSmallData.Text="";
                    _gridViewEqn.Cells.SetCell(Rowcounter, 1, lCurrSmallData);


                    lCurrSmallData = new GridViewTextCell();
                    lCurrSmallData.ReadOnly = false;
                    if(ICUtility.isNumber(currData[1]))
                       lCurrSmallData.Text = currData[1];
                    else lCurrSmallData.Text="";
                    _gridViewEqn.Cells.SetCell(Rowcounter, 2, lCurrSmallData);
                   

                    Rowcounter++;
                }
            }
            
        }
        /// <summary>
        /// Fills the grid straight from the stored 'EQN|' entries, without reading or caching the
        /// grid first.
        /// </summary>
        private void LoadEqationList()
        {
            _gridViewEqn.Rows.Clear();
            int Rowcounter = 0;
            foreach (String key in _nameToSolutionControl.Keys)
            {
                if (key.Contains("EQN|"))
                {
                    String[] currData = key.Split('|');
                    GridViewTextCell lCurrSmallData = new GridViewTextCell();
                    lCurrSmallData.ReadOnly = true;
                    lCurrSmallData.Text = currData[1];
                    _gridViewEqn.Cells.SetCell(Rowcounter, 0, lCurrSmallData);

                    currData = _nameToSolutionControl[key].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    lCurrSmallData = new GridViewTextCell();
                    lCurrSmallData.ReadOnly = false;
                    if (ICUtility.isNumber(currData[0]))
                        lCurrSmallData.Text = currData[0];
                    else lCurrSmallData.Text = "";
                    _gridViewEqn.Cells.SetCell(Rowcounter, 1, lCurrSmallData);

                    lCurrSmallData = new GridViewTextCell();
                    lCurrSmallData.ReadOnly = false;
                    if (ICUtility.isNumber(currData[1]))
                        lCurrSmallData.Text = currData[1];
                    else lCurrSmallData.Text = "";
                    _gridViewEqn.Cells.SetCell(Rowcounter, 2, lCurrSmallData);
                    Rowcounter++;
                }
            }
            // When there are no equation entries at all, RefreshControlEvents computes them (for
            // solution type 3 only) and refills the grid.
            if (Rowcounter == 0)
            {
                RefreshControlEvents();
            }
        }
        /// <summary>
        /// Three columns: the equation name, whose cells are filled read-only, then the start angle
        /// and the end angle.
        /// </summary>
        private void PopulateGridViewEqn()
        {
            _gridViewEqn.Columns.Clear();
            _gridViewEqn.Rows.Clear();
            _gridViewEqn.Clear();
            _gridViewEqn.ColumnHeadersVisible = true;
            _gridViewEqn.Columns.Add();
            _gridViewEqn.Columns.Add();
            _gridViewEqn.Columns.Add();
            _gridViewEqn.Columns[0].Text="Eqaution";
            _gridViewEqn.Columns[0].Width=70;

            _gridViewEqn.Columns[1].Text="Start CA";
            _gridViewEqn.Columns[1].Width=60;


            _gridViewEqn.Columns[2].Text="End CA";
            _gridViewEqn.Columns[2].Width=60;

            LoadEqationList();
            
        }
        /// <summary>
        /// Sets up the two save-grid columns and fills one row per saved crank angle from
        /// 'SaveAngles', whose rows hold 'angle|comment'. Only the headers are set when the key is
        /// missing.
        /// </summary>
        private void PopulateGridViewSaveData()
        {
            _gridViewSave.Columns.Clear();
            _gridViewSave.Rows.Clear();
            _gridViewSave.Clear();
            _gridViewSave.ColumnHeadersVisible = true;
            _gridViewSave.Columns.Add();
            _gridViewSave.Columns.Add();
            _gridViewSave.Columns[0].Text = "Crank Angle";
            _gridViewSave.Columns[0].Width = 70;
            _gridViewSave.Columns[1].Text = "Comment";
            _gridViewSave.Columns[1].Width = 70;
            if(!_nameToSolutionControl.ContainsKey("SaveAngles"))
                return ;
             String lSolDeck=_nameToSolutionControl["SaveAngles"];
             String[] lRowString = lSolDeck.Split(new char[] {';', '\t'},StringSplitOptions.RemoveEmptyEntries);
                // A value with no ';' is read as a comma-separated list instead. Example:
                // '30|IVC;540|EVO;' gives rows (30, IVC) and (540, EVO), while '30,540' gives rows
                // 30 and 540 with empty comments.
                if (lRowString.Length == 0 || lSolDeck.IndexOf(';') < 0)
                {
                    lRowString = lSolDeck.Split(new char[] { ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                }
                for (int rowID = 0; rowID < lRowString.Length; rowID++)
                {
                    if (!string.IsNullOrEmpty(lRowString[rowID]))
                    {
                        String[] lSaveArrstring = lRowString[rowID].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                        GridViewTextCell text = new GridViewTextCell();
                        text.Text = lSaveArrstring[0];
                        _gridViewSave.Cells.SetCell(rowID, 0, text);

                        GridViewTextCell text1 = new GridViewTextCell();
                        text1.Text = lSaveArrstring.Length > 1 ? lSaveArrstring[1] : "";
                        _gridViewSave.Cells.SetCell(rowID, 1, text1);

                    }

                }
        }

        /// <summary>
        /// Writes the save grid back as 'angle|comment;' per row; for example, rows (30, IVC) and
        /// (540, EVO) give '30|IVC;540|EVO;'. Skipped for solution type 2, where the Solution
        /// Control tab is not shown, so the loaded value is kept.
        /// </summary>
        private void createSaveDataDictionary()
        {
            if (ICUtility.getsolutionType()==2 || _gridViewSave == null)
                return;
            string lCurrSaveProp = "";
            for (int i = 0; i < _gridViewSave.RowCount; i++)
            {
                GridViewTextCell lCurrSmallData = (GridViewTextCell)_gridViewSave.Cells[i, 0];
                GridViewTextCell lCurrSmallData1 = (GridViewTextCell)_gridViewSave.Cells[i, 1];
                lCurrSaveProp += lCurrSmallData.Text + "|" + lCurrSmallData1.Text + ";";


            }
            _nameToSolutionControl["SaveAngles"] = lCurrSaveProp;

        }
        /// <summary>
        /// Stores all five adaptive values, including the four limits that are hidden while the
        /// toggle is No.
        /// </summary>
        private void saveAdaptiveTS()
        {
            List<String> basicsettingPropertystring = GetAdaptiveTS(1);
            for (int i = 0; i < basicsettingPropertystring.Count; i++)
            {
                Control ctrl = _idToInputControl[basicsettingPropertystring[i]];
                if (ctrl is TextBox)
                {
                    TextBox lTempTextBox = (TextBox)ctrl;
                    _nameToSolutionControl[basicsettingPropertystring[i]] = lTempTextBox.Text;

                }
                else if (ctrl is ComboBox)
                {
                    ComboBox lTempCombo = (ComboBox)ctrl;
                    _nameToSolutionControl[basicsettingPropertystring[i]] = lTempCombo.Text;

                }
            }
        }
        /// <summary>
        /// Writes each equation row into _nameToSolutionControl in the same 'start,end' form as the
        /// cache, with '#f' for any non-numeric field. Skipped for solution type 2.
        /// </summary>
        private void saveEqnEvents()
        {
            if (ICUtility.getsolutionType() == 2 || _gridViewEqn == null)
                return;
            for (int i = 0; i < _gridViewEqn.RowCount; i++)
            {
                GridViewTextCell lCurrSmallData = (GridViewTextCell)_gridViewEqn.Cells[i, 0];
                String key = lCurrSmallData.Text;
                string value = "";
                lCurrSmallData = (GridViewTextCell)_gridViewEqn.Cells[i, 1];
                if (ICUtility.isNumber(lCurrSmallData.Text))
                {
                    value = value + lCurrSmallData.Text + ",";
                }
                else
                    value += "#f,";
                lCurrSmallData = (GridViewTextCell)_gridViewEqn.Cells[i, 2];
                if (ICUtility.isNumber(lCurrSmallData.Text))
                {
                    value = value + lCurrSmallData.Text;

                }
                else
                    value += "#f";
                _nameToSolutionControl["EQN|" + key] = value;
            }
        }
        void gridView_mousedown(object sender, MouseEventArgs args)
        {
            if (args.Button == MouseButton.Right)
            {
                _rightclickMenu.Show(Melmedex.UI.Toolkit.Cursor.Position);
            }
        }
        void gridViewEqn_Changed(object sender, GridViewCellEditEventArgs args)
        {
            ICUtility.setEqnChFlag(true);                
            
        }
        /// <summary>
        /// Acts on the row of the first selected cell: Insert Row Below inserts after it, Insert
        /// Row Above inserts at its index, and any other item deletes it. Nothing happens without a
        /// selection.
        /// </summary>
        void menuitem_click(object sender, EventArgs args)
        {
            MenuItem lmenu = (MenuItem)sender;
            if(_gridViewSave.SelectedCells.Count==0)
                return;
            int lIndex = _gridViewSave.SelectedCells[0].StartRowIndex;

            if (lmenu.Text == "Insert Row Below")
                AddRow(lIndex + 1);
            else if (lmenu.Text == "Insert Row Above")
                AddRow(lIndex);
            else
                _gridViewSave.Rows.RemoveAt(lIndex);


            this._rightclickMenu.Visible = false;

        }

        /// <summary>
        /// Inserts an editable row at iIndex with crank angle '0' and the comment 'User defined'.
        /// </summary>
        private void AddRow(int iIndex)
        {

            _gridViewSave.Rows.InsertAt(iIndex);

            GridViewTextCell text = new GridViewTextCell();
            text.ReadOnly = false;
            text.Text = 0.ToString();
            _gridViewSave.Cells.SetCell(iIndex, 0, text);

            GridViewTextCell text1 = new GridViewTextCell();
            text1.ReadOnly = false;
            text1.Text = "User defined";
            _gridViewSave.Cells.SetCell(iIndex, 1, text1);

        }
        #endregion
        #region utility functions
        /// <summary>
        /// Creates the multi-select list view used for conditions, monitors and images. It is
        /// sorted ascending and has a Name column of width 100 and a Description column of width
        /// 800.
        /// </summary>
        ListView GetZoneListView()
        {
            ListView lCurrCtrl = new ListView();
            lCurrCtrl.IsMultiSelectable = true;
            lCurrCtrl.AreColumnsReorderable = true;
            lCurrCtrl.IsHeaderClickable = true;
            lCurrCtrl.Sorting = SortOrder.Ascending;
            _utility.AddListViewColumnHeader(lCurrCtrl, "Name",HorizontalAlignment.Left,100 );
            _utility.AddListViewColumnHeader(lCurrCtrl, "Description", HorizontalAlignment.Left, 800);

            return lCurrCtrl;
        }
        /// <summary>
        /// Clears the box and adds one item per dictionary key, so any previous selection is gone
        /// afterwards.
        /// </summary>
        public void PopulateListBox(ListBox iBox, Dictionary<String, String> iData)
        {

            iBox.Items.Clear();

            foreach (String name in iData.Keys)
            {
               
                    iBox.Items.Add(name);
                

            }
        }
        /// <summary>
        /// Rebuilds a list view with one item per entry: the name, then the description added twice
        /// as subitems. The getSelected methods read SubItems[1], the first description copy.
        /// AddRange is skipped for an empty dictionary.
        /// </summary>
        public void PopulateListVeiw(ListView iView, Dictionary<String, String> iData)
        {
            iView.Items.Clear();

            ListViewItem[] collction = new ListViewItem[iData.Count];
            int index = 0;
            foreach (String name in iData.Keys)
            {
                ListViewItem viewItem = new ListViewItem(name);
                    viewItem.SubItems.Add(iData[name]);
                    viewItem.SubItems.Add(iData[name]); 
                    collction[index] = viewItem;
                    ++index;
                


            }
            if (collction.Length > 0)
                iView.Items.AddRange(collction);
            
        }

         /// <summary>
         /// Returns a new list of injection names, so callers can change it without touching the
         /// dictionary.
         /// </summary>
         public List<String> GetInjectionList()
        {
            List<string> lCurrList = new List<string>();

            foreach (String name in _nameToInjectionDescpt.Keys)
            {
                lCurrList.Add(name);
                

            }
            return lCurrList;
        }

        private TableLayoutPanel GetLabelComboLayout()
        {
            TableLayoutPanel lCurrLayout = new TableLayoutPanel();
            lCurrLayout.Columns.Add(TableLayoutSizeType.Percent, 50);
            lCurrLayout.Columns.Add(TableLayoutSizeType.Automatic, 50);
            lCurrLayout.Rows.Add(TableLayoutSizeType.MinSize, 100);
            return lCurrLayout;
        }

        /// <summary>
        /// Thin public wrappers over _utility's control factories.
        /// </summary>
        public Label GetLabel(string lMsg)
        {

            return _utility.GetLabel(lMsg);
        }

        public ICEComboBox GetCombo(List<String> listComboEntities,int iType=0)
        {
            return _utility.GetCombo(listComboEntities,iType);
        }
        public TextBox GetTextBox(string lMsg, bool iNumeric = false)
        {
            return _utility.GetTextBox(lMsg, iNumeric);
        }
        public Button GetButton(string lMsg)
        {
            return _utility.GetButton(lMsg);
        }
        public RadioButton GetRadioButton(bool Value)
        {
            RadioButton lRadio = new RadioButton();
            lRadio.IsChecked = Value;
            return lRadio;
        }
        /// <summary>
        /// When the basic settings still hold a 'Profile File' entry, reads that file from the ICE
        /// folder as kind 0 and removes the key from the basic settings. Backslashes become '/'
        /// before the file name is taken.
        /// </summary>
        public void HandleBackwardCompatibility()
        {
            if (_nameToBasicSettingDescpt.ContainsKey("Profile File"))
            {
                String path = _nameToBasicSettingDescpt["Profile File"];
                path = path.Replace("\\", "/");

                string lFileName = System.IO.Path.GetFileName(path);
                string filePath = ICUtility.GetICEFolderFilePath(lFileName);
                DataContainerReference containerRef = _context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                ICEReadProfileFile.InvokeAndWait(_context.CommandContext, containerRef, filePath,0);

                _nameToBasicSettingDescpt.Remove("Profile File");
            }
        }

        /// <summary>
        /// Checks only run for solution type 3; every other type passes. When the material input is
        /// the file-based option, Partial Premixed needs the thermal data file and other models
        /// need both files. Then species fractions, inert fractions, thermal-file species and
        /// equation start angles are checked in turn, and the first failure returns false after
        /// showing its message. The species keys are read with the indexer, so they must be present
        /// in _nameToSpciesDescpt.
        /// </summary>
        public bool ValidateData()
        {
            if (ICUtility.getsolutionType() == 3)
            {
                if (_nameToSpciesDescpt["Material Input"] == "Chemkin\\Thermal Data File")
                {
                    if (_nameToSpciesDescpt["Species Model"] == "Partial Premixed")
                    {
                        if (String.IsNullOrEmpty(_nameToSpciesDescpt["Thermal Data File"]))
                        {
                            MessageBox.Show("Chemkin file or thermal data file is missing");
                            return false;
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(_nameToSpciesDescpt["Chemkin File"]) || String.IsNullOrEmpty(_nameToSpciesDescpt["Thermal Data File"]))
                        {
                            MessageBox.Show("Chemkin file or thermal data file is missing");
                            return false;
                        }
                    }
                }

                if (!ValidateSpciesFraction())
                    return false;

                if (!ValidateInertSpecieFraction())
                    return false;

                if (!CheckThermalDataFile())
                {
                    MessageBox.Show("Thermal data file is not compatible with chemkin file.");
                    return false;
                }
                if (!CheckEquationevents())
                
                    return false;
            }
            
            return true;
        }
        /// <summary>
        /// For solution type 3, every 'EQN|' entry must have a numeric first field, its start
        /// angle; end angles are not checked. The message names the equation: 'EQN|PDF' stored as
        /// '#f,#f' gives 'Start angle of PDF can not be undefined.'
        /// </summary>
        public bool CheckEquationevents()
        {
            if (ICUtility.getsolutionType()!=3)
                return true;
            foreach (String key in _nameToSolutionControl.Keys)
            {
                if (key.Contains("EQN|"))
                {
                    String[] currData = key.Split('|');
                    String currentStartAngle = currData[1];
                    currData = _nameToSolutionControl[key].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    if (!ICUtility.isNumber(currData[0]))
                    {
                        String lErrorMsg = "Start angle of " + currentStartAngle + " can not be undefined.";
                        MessageBox.Show(lErrorMsg);
                        return false;
                    }

                }
            }
            return true;
        }
        /// <summary>
        /// Passes at once for the database material input or for Partial Premixed. Otherwise every
        /// species from GetSpeciesList must appear in the species list that ICUtility reads from
        /// the thermal file, which is found by file name in the ICE folder. One missing species
        /// fails the check, and an empty species list passes.
        /// </summary>
        public bool CheckThermalDataFile()
        {
            if (_nameToSpciesDescpt["Material Input"] == "Fluent")
            {
                return true;
            }
            if (_nameToSpciesDescpt["Species Model"] == "Partial Premixed")
            {
                return true;
            }
            string currfile = _nameToSpciesDescpt["Thermal Data File"];
            string lFileName = System.IO.Path.GetFileName(currfile);
            currfile = ICUtility.GetICEFolderFilePath(lFileName);
            List<String> lCurrList = GetSpeciesList();
            List<String> lThremSpecies = ICUtility.GetSpceiesListFromThermal(currfile);
            for (int i = 0; i < lCurrList.Count; i++)
            {
                if(!lThremSpecies.Contains(lCurrList[i]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Applies only to the two flamelet-type models with a user-specified inert model: values
        /// stored under keys containing 'InertSpecies-' must sum to 1 within 0.001. Example: 0.5
        /// and 0.4995 give 0.9995 and pass, while 0.5 and 0.49 give 0.99 and fail with the 'less
        /// than 1' message. Values that throw FormatException are skipped.
        /// </summary>
        public bool ValidateInertSpecieFraction()
        {
            bool lValid = true;
            if (_nameToSpciesDescpt["Species Model"] == "Partial Premixed" || _nameToSpciesDescpt["Species Model"] == "Diesel Unsteady Flamelet")
            {
                if (_nameToSpciesDescpt["Inert Model"] == "User Specified")
                {
                    double _totalInert = 0.0;
                    foreach (String strKey in _nameToSpciesDescpt.Keys)
                    {
                        if (strKey.Contains("InertSpecies-"))
                        {

                            try
                            {
                                double convertedVal = ICUtility.ConvertToDblICE(_nameToSpciesDescpt[strKey]);
                                _totalInert += convertedVal;
                            }
                            catch (FormatException)
                            {
                            }
                        }

                    }
                    if (_totalInert > 1.001)
                    {
                        MessageBox.Show("Inert species fraction total is greater than 1");
                        lValid = false;

                    }
                    if (_totalInert < 0.999)
                    {
                        MessageBox.Show("Inert species fraction total is less than 1");
                        lValid = false;

                    }
                }
            }
            return lValid;
        }
        /// <summary>
        /// Sums the fuel, oxidizer and initial fields over all species data. Flamelet-type models
        /// reject a fuel or oxidizer total above 1, and Laminar Finite Rate rejects an initial
        /// total above 1; totals below 1 pass. Example: o2 '0,0,0.3' and n2 '0,0,0.8' give an
        /// initial total of 1.1, which fails for Laminar Finite Rate.
        /// </summary>
        public bool ValidateSpciesFraction()
        {
            double _totalBoundaryFuel = 0;
            double _totalBoundaryOxidizer = 0;
            double _totalBoundaryMainFraction = 0;


            foreach (String strKey in _nameToSpciesData.Keys)
            {

                String[] _fuelOxidizerfract = _nameToSpciesData[strKey].Split(',');
                double convertedVal = 0;
                try
                {
                    convertedVal = ICUtility.ConvertToDblICE(_fuelOxidizerfract[0]);
                    _totalBoundaryFuel += convertedVal;
                    convertedVal = ICUtility.ConvertToDblICE(_fuelOxidizerfract[1]);
                    _totalBoundaryOxidizer += convertedVal;
                    // A FormatException stops only the remaining fields of that entry. Values
                    // already added stay in the totals.
                    convertedVal = ICUtility.ConvertToDblICE(_fuelOxidizerfract[2]);
                    _totalBoundaryMainFraction += convertedVal;
                }
                catch (FormatException)
                {
                }


            }
            if (_nameToSpciesDescpt["Species Model"] == "Partial Premixed" || _nameToSpciesDescpt["Species Model"] == "Diesel Unsteady Flamelet") //partial paremit or DUFL
            {
                if (_totalBoundaryFuel > 1)
                {
                    MessageBox.Show("Species fuel fraction total is greater than 1");
                    return false;
                }
                if (_totalBoundaryOxidizer > 1)
                {
                    MessageBox.Show("Species oxide fraction total is greater than 1");
                    return false;
                }




            }
            else if (_nameToSpciesDescpt["Species Model"] == "Laminar Finite Rate")//LFR
            {

                if (_totalBoundaryMainFraction > 1)
                {
                    MessageBox.Show("Initialization species fraction total is greater than 1");                    
                    return false;
                }



            }
            return true;
        }


        #endregion
    }

}
