/*
 * Shows a dialog for managing the crank angles of a key-grid setup, split into an active list and
 * an inactive list, where each angle carries a description, mesh status, skewness, element count,
 * mesh file, topology type and mesh settings. All of these are stored as properties on a setup
 * data entity. The constructor resolves the setup and key-grid containers, reads every property
 * into fields, and then builds the layout. Most edits follow the same cycle: loadData refreshes
 * the fields, the change is applied, PopulateCAListVeiw repaints both list views, and saveData
 * writes every property back. An update run is handed to a KeyGridUpdater, and while it runs,
 * _updateFlag switches the Update button into a stop button and locks the editing buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melmedex.UI.Toolkit;
using Melmedex.UI;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ICEngine.Commands;
using System.Threading;

namespace Melmedex.ICEngine.GUI
{
    public class CrankAngleSelectionDialog : Dialog
    {
        #region Global Variables:

        //
        // UI Related:
        //
        private int initWidth = 750;
        private int initHeight = 500;
        /// <summary>
        /// Factory for the labels, buttons, check box and list-view column headers used throughout
        /// the layout code.
        /// </summary>
        private UtilityClass _utility = new UtilityClass();
        /// <summary>
        /// Popup shown on right-click over the active list, holding the "Set default angle" and
        /// "Edit angle" items added in InitializeCAPanel.
        /// </summary>
        private ContextMenu _rightclickMenu = new ContextMenu();

        //
        // Data Member
        //
        private DataReference _iceSetupRef = null;
        private DataReference _iceDataRef = null;
        GuiOperationContext _context = null;
        /// <summary>
        /// Setup container resolved in the constructor; updates, default changes, settings
        /// initialization and mesh copies are all issued against it.
        /// </summary>
        private DataContainerReference _selectedICESetupContainer = null;
        private TableLayoutPanel _mainPanel = null;
        private GroupBox _groupBoxListPanel = null;
        /// <summary>
        /// Active angles, kept sorted in place by PopulateCAListVeiw, so the order written back by
        /// saveData is ascending.
        /// </summary>
        private List<double> _crankAngleList = new List<double>();
        /// <summary>
        /// Inactive angles; angles move between this list and the active list through the arrow
        /// buttons without losing their per-angle dictionary entries.
        /// </summary>
        private List<double> _unUsedCrankAngleList = new List<double>();
        /// <summary>
        /// The per-angle dictionaries are keyed by the exact double value of the angle.
        /// PopulateCAListVeiw indexes description and status directly for every angle in both
        /// lists, so a missing entry throws KeyNotFoundException when the views are painted.
        /// </summary>
        private Dictionary<double, string> _CAToDescription = new Dictionary<double, string>();
        private Dictionary<double, string> _CAToMeshStatus = new Dictionary<double, string>();
        private Dictionary<double, string> _CAMeshZoneList = new Dictionary<double, string>();
        private Dictionary<double, string> _CAMeshTopoType = new Dictionary<double, string>();
        private Dictionary<double, string> _CAToMeshSettings = new Dictionary<double, string>();
        /// <summary>
        /// Skewness and element count are only displayed when the angle's status is "Mesh
        /// Generated"; otherwise the view shows "0" whatever is stored.
        /// </summary>
        private Dictionary<double, double> _CAToSkewNess = new Dictionary<double, double>();
        private Dictionary<double, double> _CAToNumElement = new Dictionary<double, double>();
        /// <summary>
        /// Mesh file names, combined with the key-grid directory when a mesh is deleted; the
        /// presence of an entry decides whether removing or resetting an angle deletes a file.
        /// </summary>
        private Dictionary<double, string> _CAToMeshFile = new Dictionary<double, string>();
        /// <summary>
        /// The default angle is shown in bold and is refused by delete, reset and move-to-inactive;
        /// it changes only through the "Set default angle" menu item.
        /// </summary>
        private double _defaultangle = 0.0;

        //
        // Controls:
        //
        private Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        private Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        /// <summary>
        /// Keys are "addList", "removeList", "addAngle", "browseAngle", "removeAngle", "clearMesh",
        /// "Update" and "Cancel"; DetermineButtonState indexes most of them directly, so it can
        /// only run after both button panels are built.
        /// </summary>
        private Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        /// <summary>
        /// Holds only "UpdatePrallel", the check box that selects an update together with the slave
        /// key-grid system.
        /// </summary>
        private Dictionary<string, CheckBox> _idCheckBox = new Dictionary<string, CheckBox>();
        private ListView _crankAngleListView = null;
        private ListView _unUsedCrankAngleListView = null;
        private ProgressBar _ProgressBar = null;

        /// <summary>
        /// True while an update run is in progress, whether started here or picked up from an
        /// updater already running when the dialog was built.
        /// </summary>
        private bool _updateFlag = false;
        /// <summary>
        /// Assigned through the out parameter of KeyGridUpdater.CreateUpdaterAsync, both when
        /// updating and when setting a new default angle.
        /// </summary>
        private KeyGridUpdater _KeyGridUpdater = null;

        #endregion //Global Variables:

        /// <summary>
        /// Takes the single container selected in the project schematic view, finds its system, and
        /// then switches to the slave system reported by KeyGridUpdater. From that system it
        /// locates the "ICE" and "ICE Solver Setup" components. The context must be non-null, since
        /// its view and command context are dereferenced immediately.
        /// </summary>
        public CrankAngleSelectionDialog(GuiOperationContext context)
        {
            _context = context;
            var infoProvider = context.View.Workspace.GetView
                ("ProjectSchematic");
            var selectedContainer = infoProvider.GetSingleUISelection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            DataReference parentSystemRef = Addin.
                                GetSystemReferenceFromContainerReference(this._context.CommandContext,
                                                                     selectedContainer);
            // The out parameter replaces parentSystemRef, so both component lookups below run
            // against the system that GetSlaveSystem returns, not the one computed just above.
            KeyGridUpdater.GetSlaveSystem(selectedContainer, context.CommandContext, out parentSystemRef);
            DataContainerReference keyGridContainer = GetContainerForSystemComponentQuery.InvokeAndWait(parentSystemRef, "ICE");
            selectedContainer = GetContainerForSystemComponentQuery.InvokeAndWait(parentSystemRef, "ICE Solver Setup");
            // Registers the setup container with ICUtility before any value is read, because the
            // utility's key-grid helpers called later work on that registered component.
            ICUtility.setICESetupComponent(selectedContainer);
            _selectedICESetupContainer = selectedContainer;

            // The read lock is held only while the first data reference of the given type is
            // taken; indexing with [0] throws if the container has no such entity.
            using (this._context.CommandContext.ContainerReadLock(selectedContainer))
            {
                _iceSetupRef = context.CommandContext.Project.GetDataReferencesByType(selectedContainer, "ICESetupData")[0];
            }

            using (this._context.CommandContext.ContainerReadLock(keyGridContainer))
            {
                _iceDataRef = context.Project.GetDataReferencesByType(keyGridContainer, "ICEData")[0];
            }

            // Closing and activating keep ICUtility's panel-open flag and dialog reference
            // current, so it knows whether this dialog is showing.
            this.Closed += this.On_Close;
            this.Activated += this.On_Activated;

            // Each cast requires the stored property to have exactly this runtime type; a
            // different type throws InvalidCastException before the dialog is built.
            _crankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SelectedCrankAngles");
            _unUsedCrankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "UnUsedCrankAngles");
            _CAToDescription = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CADescription");
            _CAToMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshStatus");
            _CAMeshZoneList = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshZoneList");
            _CAMeshTopoType = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshTopoType");
            _CAToMeshSettings = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshSettings");
            _CAToSkewNess = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CASkewness");
            _CAToNumElement = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CANumElements");
            _CAToMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshFile");
            _defaultangle = (Double)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "DefaultAngle");
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 100);

            // BuildUI reads every property again through InitilizeValues, so the values read just
            // above are replaced before anything is displayed.
            this.BuildUI();
            ICUtility.FocusCADialog(this);
        }
        public CrankAngleSelectionDialog()
            : this(null)
        {
        }
        /// <summary>
        /// Values must be loaded before BuildDialog, because building the list panel populates both
        /// views from the fields.
        /// </summary>
        private void BuildUI()
        {
            this.Text = "KeyGrid Angle Selection";
            this.Size = new Melmedex.UI.Toolkit.Drawing.Size(initWidth, initHeight);
            InitilizeValues();
            BuildDialog();
        }
        /// <summary>
        /// Outside an update run, ICUtility first initializes the key-grid values, so the reads
        /// below see initialized properties; during a run that step is skipped and the current
        /// values are only read.
        /// </summary>
        private void InitilizeValues()
        {
            if (!KeyGridUpdater._isUpdteActive) //back door implementation
            {
                ICUtility.InitilizeValuesKeyGrid();
            }

            _crankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "SelectedCrankAngles");
            _unUsedCrankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "UnUsedCrankAngles");
            _CAToDescription = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CADescription");
            _CAToMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshStatus");
            _CAMeshZoneList = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshZoneList");
            _CAToSkewNess = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CASkewness");
            _CAToNumElement = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CANumElements");
            _CAToMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshFile");
            _CAMeshTopoType = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshTopoType");
            _CAToMeshSettings = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "CAMeshSettings");
            _defaultangle = (Double)GetEntityPropertyQuery.InvokeAndWait(_iceSetupRef, "DefaultAngle");
        }
        /// <summary>
        /// Only the right button opens the menu, at the cursor's screen position; the menu handlers
        /// hide it again on every exit path.
        /// </summary>
        private void crankAnglelist_mousedown(object sender, Melmedex.UI.Toolkit.MouseEventArgs args)
        {
            if (args.Button != MouseButton.Right)
                return;

            _rightclickMenu.Show(Cursor.Position);
        }
        /// <summary>
        /// Opens the angle dialog in mode 2, the same mode as the "Edit angle" menu item, but
        /// without that item's check that a row is selected.
        /// </summary>
        private void caList_doubleclick(object sender, MouseEventArgs args)
        {
            //show the edit angle dialog.
            AddCrankAngleDialog newAngleDialog = new AddCrankAngleDialog(2, this);
            newAngleDialog.ShowDialog();
        }
        /// <summary>
        /// The updater performs the default change against the setup entity, so the fields are
        /// reloaded and the views repainted afterwards to pick up the new default and any status it
        /// wrote.
        /// </summary>
        private void SetNewDefault(double iCrankAngle)
        {
            DataContainerReference selectedContainer = _selectedICESetupContainer;
            DataReference parentSystemRef = Addin.
                                   GetSystemReferenceFromContainerReference(this._context.CommandContext,
                                                                        selectedContainer);
            KeyGridUpdater.CreateUpdaterAsync(selectedContainer, this._context.CommandContext, out _KeyGridUpdater, false);

            _KeyGridUpdater.SetNewDefault(iCrankAngle);

            loadData();
            PopulateCAListVeiw();
        }
        /// <summary>
        /// Reads the first selected active row: column 0 is the angle text, converted back to a
        /// double to look up topology and mesh settings, and column 1 is the description. With no
        /// selection, only angle and description are cleared, and the topology and settings
        /// arguments keep their incoming values.
        /// </summary>
        public void GetSelectedAngleAndDescrptn(ref string oAngle, ref string oDescription, ref string oTopoType, ref string oMeshSettings)
        {
            if (_crankAngleListView.SelectedItems.Count > 0)
            {
                oAngle = _crankAngleListView.SelectedItems[0].Text;
                oDescription = _crankAngleListView.SelectedItems[0].SubItems[1].Text;
                // The displayed text comes from double.ToString in PopulateCAListVeiw, so the key
                // lookup only succeeds when ConvertToDblICE turns it back into exactly the stored
                // key.
                oTopoType = _CAMeshTopoType[ICUtility.ConvertToDblICE(oAngle)];
                oMeshSettings = _CAToMeshSettings[ICUtility.ConvertToDblICE(oAngle)];
            }
            else
            {
                oAngle = "";
                oDescription = "";
            }
        }
        /// <summary>
        /// Checks only the first selected row, testing whether its status column (index 2) contains
        /// "Imported"; no selection gives false.
        /// </summary>
        public bool isSelectedCAImported()
        {
            if (_crankAngleListView.SelectedItems.Count > 0)
            {
                string angle = _crankAngleListView.SelectedItems[0].Text;
                string statusStr = _crankAngleListView.SelectedItems[0].SubItems[2].Text;
                if (statusStr.Contains("Imported"))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Replaces the caller's dictionary contents with one entry per selected row, mapping the
        /// converted angle to its status column text; a repeated angle keeps the last status seen.
        /// </summary>
        public void getSelectedAnglesAndStatus(ref Dictionary<double, string> lCAStatus)
        {
            lCAStatus.Clear();
            for (int i = 0; i < _crankAngleListView.SelectedItems.Count; i++)
            {
                string angle = _crankAngleListView.SelectedItems[i].Text;
                lCAStatus[ICUtility.ConvertToDblICE(angle)] = _crankAngleListView.SelectedItems[i].SubItems[2].Text;
            }
        }
        /// <summary>
        /// Throws KeyNotFoundException if the default angle has no topology entry.
        /// </summary>
        public void GetTopoTypeOfDefault(ref string oTopoType)
        {
            oTopoType = _CAMeshTopoType[_defaultangle];
        }

        /// <summary>
        /// Refuses to open the edit dialog without a selection; the dialog itself reads the
        /// selection back through GetSelectedAngleAndDescrptn.
        /// </summary>
        private void menuitemedit_click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_crankAngleListView.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                _rightclickMenu.Visible = false;
                return;
            }
            AddCrankAngleDialog newAngleDialog = new AddCrankAngleDialog(2, this);
            newAngleDialog.ShowDialog();
            _rightclickMenu.Visible = false;
        }
        /// <summary>
        /// Makes the first selected active angle the default after confirmation. Imported meshes
        /// are refused. If boundary conditions or monitors were already set up, the zone list is
        /// captured before and after the change. For example, if 12 zones become 14, the user is
        /// asked to reinitialize. Accepting clears the boundary, monitor, post-plane and patch
        /// properties, reinitializes the settings and saves the boundary file. Cancelling keeps
        /// them, hides the progress bar and returns without reaching the end.
        /// </summary>
        private void menuitem_click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_crankAngleListView.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                _rightclickMenu.Visible = false;
                return;
            }
            string angle = _crankAngleListView.SelectedItems[0].Text;
            // This status check uses the fields as they are now, before SetNewDefault reloads
            // them.
            if (_CAToMeshStatus[ICUtility.ConvertToDblICE(angle)] == "Imported")
            {
                Melmedex.UI.Toolkit.MessageBox.Show("Imported Mesh.\nCant be set as default.");
                _rightclickMenu.Visible = false;
                return;
            }
            string description = ("Do you want to set " + angle + " as default angle ?");
            DialogResult result = MessageBox.Show(this, description, "Set Default", MessageBoxType.Warning, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1);
            if (result != DialogResult.OK)
            {
                _rightclickMenu.Visible = false;
                return;
            }

            //Show progress bar:
            _ProgressBar.Show();
            _ProgressBar.Minimum = 0;
            _ProgressBar.Maximum = 10;
            _ProgressBar.Value = 0;
            _idToLabel["Progress Status"].Text = "Setting " + angle + " as default angle..";

            //Get boundary condition and monitor settings from previous angle.
            Dictionary<string, string> getBCDictCur = new Dictionary<string, string>();
            Dictionary<string, string> getMonitorDictCur = new Dictionary<string, string>();
            Dictionary<string, string> getPatchDictCur = new Dictionary<string, string>();
            getBCDictCur = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(this._context.CommandContext, _iceSetupRef, "BoundaryConditions");
            getMonitorDictCur = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(this._context.CommandContext, _iceSetupRef, "MonitorSettings");
            //BC or monitors were initialized from old crank angle
            List<string> oldZoneList = new List<string>();
            List<string> newZoneList = new List<string>();
            // The zone list is only fetched when there are settings that could depend on it;
            // otherwise both lists stay empty, their counts match, and no prompt appears.
            if (getBCDictCur.Count != 0 || getMonitorDictCur.Count != 0)
            {
                oldZoneList = ICUtility.GetNSList(2, null);
            }

            _ProgressBar.Value = 2;
            // SetNewDefault reloads the fields, so the status test that follows reads the status
            // the updater left for this angle.
            SetNewDefault(ICUtility.ConvertToDblICE(angle));//this will call save Data
            _rightclickMenu.Visible = false;
            if (_CAToMeshStatus[ICUtility.ConvertToDblICE(angle)] == "Mesh Generated")
            {
                //BC or monitors were initialized from old crank angle
                if (getBCDictCur.Count != 0 || getMonitorDictCur.Count != 0)
                {
                    newZoneList = ICUtility.GetNSList(2, null);
                }
                _ProgressBar.Value = 7;
                // Only a change in the number of zones triggers the prompt; a list with the same
                // count but different names passes silently.
                if (newZoneList.Count != oldZoneList.Count)// mesh zone corrsponding to the mesh has been initialized already
                {
                    if (getBCDictCur.Count != 0 || getMonitorDictCur.Count != 0)
                    {
                        description = "Solver settings have already been initialized. Number of zones seem to have changed after changing default angles.\n";
                        description += "Initial settings may not be valid. Do you want to reinitialize monitors and boundary conditions ?";
                        result = MessageBox.Show(this, description, "Set Default", MessageBoxType.Warning, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1);
                        if (result != DialogResult.OK)
                        {
                            _ProgressBar.Hide();
                            _idToLabel["Progress Status"].Text = "";
                            return;
                        }
                        // One empty dictionary is written to all four properties, clearing them
                        // before ICEInitializeSettings rebuilds the settings.
                        Dictionary<string, string> setBCDictCur = new Dictionary<string, string>();
                        SetEntityPropertyCommand.InvokeAndWait(this._context.CommandContext, _iceSetupRef, "BoundaryConditions", setBCDictCur);
                        SetEntityPropertyCommand.InvokeAndWait(this._context.CommandContext, _iceSetupRef, "MonitorSettings", setBCDictCur);
                        SetEntityPropertyCommand.InvokeAndWait(this._context.CommandContext, _iceSetupRef, "PostPlaneImages", setBCDictCur);
                        SetEntityPropertyCommand.InvokeAndWait(this._context.CommandContext, _iceSetupRef, "PatchSettings", setBCDictCur);
                        DataContainerReference selectedContainer = _selectedICESetupContainer;
                        ICEInitializeSettings.InvokeAndWait(this._context.CommandContext, selectedContainer);
                        ICESaveBCSettingFile.InvokeAndWait(this._context.CommandContext, selectedContainer);
                    }
                }
            }
            _ProgressBar.Value = _ProgressBar.Maximum;
            _ProgressBar.Hide();
            _idToLabel["Progress Status"].Text = "";
        }
        /// <summary>
        /// Lets code outside the dialog set the text beside the progress bar.
        /// </summary>
        public void UpateProgressStatus(string lMsg)
        {
            _idToLabel["Progress Status"].Text = lMsg;
        }
        /// <summary>
        /// Writes the check box state straight to IsDuplicateSystem on every state change,
        /// including the change made while the check box is first set up in
        /// InitilizeUpdateButtonPanel.
        /// </summary>
        private void duplicateSystem_Checked(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            bool isChecked = false;
            if (_idCheckBox["UpdatePrallel"].CheckState == CheckState.Checked)
            {
                isChecked = true;
            }
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "IsDuplicateSystem", isChecked);
        }
        /// <summary>
        /// Mode 1 of the angle dialog adds a new angle; the dialog is given this instance so it can
        /// call back into the public add and edit methods.
        /// </summary>
        private void addAngle_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            //show the new angle dialog.
            AddCrankAngleDialog newAngleDialog = new AddCrankAngleDialog(1, this);
            newAngleDialog.ShowDialog();
        }
        private void browseAngle_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            BrowseCrankAngleDialog browseAngleDialog = new BrowseCrankAngleDialog(this);
            browseAngleDialog.ShowDialog();
        }
        /// <summary>
        /// Deletes every selected active angle except the default, showing a message for the
        /// default and skipping it. RemoveItemToCAListView reloads and saves for each angle, and
        /// the views are repainted once at the end, so the selection being iterated is unchanged
        /// during the loop.
        /// </summary>
        private void removeAngle_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            IEnumerable<ListViewItem> listOfSelectedItems = _crankAngleListView.SelectedItems;
            foreach (ListViewItem eachItem in listOfSelectedItems)
            {
                if (ICUtility.ConvertToDblICE(eachItem.Text) == _defaultangle)
                {
                    Melmedex.UI.Toolkit.MessageBox.Show("Default angle can not be deleted");
                    continue;
                }
                RemoveItemToCAListView(ICUtility.ConvertToDblICE(eachItem.Text));
            }
            PopulateCAListVeiw();
        }
        /// <summary>
        /// Resets the mesh of every selected active angle except the default, keeping the angle,
        /// its description and its settings. ClearCAMesh edits the current fields without
        /// reloading, and only saves when the angle had a mesh file entry.
        /// </summary>
        private void clearMesh_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            IEnumerable<ListViewItem> listOfSelectedItems = _crankAngleListView.SelectedItems;
            foreach (ListViewItem eachItem in listOfSelectedItems)
            {
                if (ICUtility.ConvertToDblICE(eachItem.Text) == _defaultangle)
                {
                    Melmedex.UI.Toolkit.MessageBox.Show("Default angle can not be reset");
                    continue;
                }
                //clear the mesh.
                ClearCAMesh(ICUtility.ConvertToDblICE(eachItem.Text));
            }
            PopulateCAListVeiw();
        }
        /// <summary>
        /// Acts as a toggle. During a run it only sets StopUpdate on the active updater, and the
        /// current step finishes first. Otherwise it saves, creates an updater (in parallel mode
        /// when the slave check box is ticked), sizes the progress bar, locks the buttons, saves
        /// again and starts the update. The progress range is three steps per active angle; for
        /// example, 8 angles give a maximum of 24.
        /// </summary>
        private void update_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (_updateFlag)
            {
                if (KeyGridUpdater._updaterActive != null) //back door implementation
                {
                    KeyGridUpdater._updaterActive.StopUpdate = true;
                }
                Melmedex.UI.Toolkit.MessageBox.Show("Process will stop as soon as current Mesh\\Geometry update is complete");
                return;
            }
            ICUtility.setICESetupComponent(_selectedICESetupContainer);
            DataReference parentSystemRef = Addin.
                                   GetSystemReferenceFromContainerReference(this._context.CommandContext,
                                                                        _selectedICESetupContainer);
            Cursor.Current = Cursors.Busy; // to show busy sign for user
            saveData();

            if (_idCheckBox["UpdatePrallel"].IsChecked)
            {
                KeyGridUpdater.CreateUpdaterAsync(_selectedICESetupContainer, this._context.CommandContext, out _KeyGridUpdater, true);
                // The check box stays disabled after a parallel run is started; TerminateUpdation
                // does not re-enable it.
                _idCheckBox["UpdatePrallel"].Enabled = false;
            }
            else
            {
                KeyGridUpdater.CreateUpdaterAsync(_selectedICESetupContainer, this._context.CommandContext, out _KeyGridUpdater, false);
            }
            _ProgressBar.Value = 0;
            _ProgressBar.Maximum = _crankAngleList.Count * 3;
            _ProgressBar.Show();
            // The flag must be set before DetermineButtonState, which reads it to disable the
            // editing buttons and relabel Update as "Stop Update".
            _updateFlag = true;
            DetermineButtonState();
            saveData();
            // The updater receives this dialog so it can report progress through the public
            // methods such as UpdateCALists and TerminateUpdation.
            _KeyGridUpdater.SetCADialog(this);
            _KeyGridUpdater.UpdateCrankAngleAsync();
            //should not make an call to SolveProjectAfterUpdate(); should be called from updatator thread.
            System.Threading.Thread.Sleep(5000);
            ResetContainerReference();
            // The busy cursor is restored here only on Linux; on other platforms it stays as set
            // above.
            if (ICUtility.IsLinux)  // to show busy sign for user
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Repeats the constructor's lookup of the slave system and its two components, and
        /// replaces the setup and key-grid data references. _selectedICESetupContainer is left as
        /// it was.
        /// </summary>
        public void ResetContainerReference()
        {
            DataContainerReference selectedContainer = _selectedICESetupContainer;
            DataReference parentSystemRef = Addin.
                                      GetSystemReferenceFromContainerReference(this._context.CommandContext,
                                                                           selectedContainer);
            KeyGridUpdater.GetSlaveSystem(selectedContainer, this._context.CommandContext, out parentSystemRef);
            DataContainerReference keyGridContainer = GetContainerForSystemComponentQuery.InvokeAndWait(parentSystemRef, "ICE");
            selectedContainer = GetContainerForSystemComponentQuery.InvokeAndWait(parentSystemRef, "ICE Solver Setup");

            using (this._context.CommandContext.ContainerReadLock(selectedContainer))
            {
                _iceSetupRef = _context.CommandContext.Project.GetDataReferencesByType(selectedContainer, "ICESetupData")[0];
            }

            using (this._context.CommandContext.ContainerReadLock(keyGridContainer))
            {
                _iceDataRef = _context.Project.GetDataReferencesByType(keyGridContainer, "ICEData")[0];
            }
        }
        /// <summary>
        /// Reloads the fields from the given reference, or from the current setup entity when it is
        /// null. It then resizes the progress range to three steps per active angle, repaints, and
        /// shows the message and progress value.
        /// </summary>
        public void UpdateCALists(string lMessage, int iProgressVal, DataReference RefContainer)
        {
            loadData(RefContainer);
            _ProgressBar.Maximum = _crankAngleList.Count * 3;
            PopulateCAListVeiw();
            _idToLabel["Progress Status"].Text = lMessage;
            _ProgressBar.Value = iProgressVal;
        }
        /// <summary>
        /// Writes all eleven fields back to the setup entity one property at a time; anything
        /// changed in the fields but not saved is lost on the next loadData.
        /// </summary>
        private void saveData()
        {
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "SelectedCrankAngles", _crankAngleList);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "UnUsedCrankAngles", _unUsedCrankAngleList);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CADescription", _CAToDescription);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CAMeshStatus", _CAToMeshStatus);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CAMeshZoneList", _CAMeshZoneList);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CASkewness", _CAToSkewNess);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CANumElements", _CAToNumElement);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CAMeshFile", _CAToMeshFile);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CAMeshTopoType", _CAMeshTopoType);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "CAMeshSettings", _CAToMeshSettings);
            SetEntityPropertyCommand.InvokeAndWait(_context.CommandContext, _iceSetupRef, "DefaultAngle", _defaultangle);
        }
        /// <summary>
        /// Replaces every field instance with the values stored on the entity, so any unsaved edit
        /// in the fields is discarded. This is why the edit methods call it first and apply their
        /// change afterwards.
        /// </summary>
        private void loadData(DataReference RefContainer = null)
        {
            if (RefContainer == null)
            {
                RefContainer = _iceSetupRef;
            }
            _crankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "SelectedCrankAngles");
            _unUsedCrankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "UnUsedCrankAngles");
            _CAToDescription = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CADescription");
            _CAToMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CAMeshStatus");
            _CAMeshZoneList = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CAMeshZoneList");
            _CAToSkewNess = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CASkewness");
            _CAToNumElement = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CANumElements");
            _CAToMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CAMeshFile");
            _CAToMeshSettings = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CAMeshSettings");
            _CAMeshTopoType = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "CAMeshTopoType");
            _defaultangle = (Double)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, RefContainer, "DefaultAngle");
        }
        /// <summary>
        /// Checks the setup component's required state before closing, and when it is Refresh, sets
        /// the cell to UpToDate so the dialog does not leave it pending.
        /// </summary>
        private void cancel_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ICUtility.setICESetupComponent(_selectedICESetupContainer);
            State icesetupcomponentState;
            ICUtility.getRequiredStateOfICESetuComponent(out icesetupcomponentState, _context.CommandContext);
            if (icesetupcomponentState == State.Refresh) // mesh has been imported and the state has been changed to refresh , however ICE setup cell are yet to changed since solve has not been called.
            { //force setting the component state to Up to date
                ICEUpdateComponentCell.InvokeAndWait(_context.CommandContext, _selectedICESetupContainer, "UpToDate");
            }
            this.Close();
        }
        private void On_Close(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ICUtility.setKeyGridPanelOpenFlag(false, null);
        }
        private void On_Activated(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ICUtility.setKeyGridPanelOpenFlag(true, this);
        }

        /// <summary>
        /// Moves each selected inactive angle to the active list, keeping its dictionary entries,
        /// then repaints. The "&lt;&lt;" button is disabled once the inactive list is empty, and
        /// "&gt;&gt;" is enabled once the active list has items. WriteMeshInfoFile then saves,
        /// writes the mesh info and reloads.
        /// </summary>
        private void addAngleList_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            IEnumerable<ListViewItem> listOfSelectedItems = _unUsedCrankAngleListView.SelectedItems;
            foreach (ListViewItem eachItem in listOfSelectedItems)
            {
                // List.Remove takes out only the first exactly equal value, so an angle stored
                // twice would leave one copy behind.
                _unUsedCrankAngleList.Remove(ICUtility.ConvertToDblICE(eachItem.Text));
                _crankAngleList.Add(ICUtility.ConvertToDblICE(eachItem.Text));
            }
            PopulateCAListVeiw();
            if (_unUsedCrankAngleListView.Items.Count == 0)
            {
                _idToButton["addList"].Enabled = false;
            }
            if (_crankAngleListView.Items.Count > 0 && !_idToButton["removeList"].Enabled)
            {
                _idToButton["removeList"].Enabled = true;
            }
            WriteMeshInfoFile();
        }
        /// <summary>
        /// Reverse of addAngleList_Click: moves selected active angles to the inactive list,
        /// refusing the default angle, then adjusts the arrow buttons and persists through
        /// WriteMeshInfoFile.
        /// </summary>
        private void removeAngleList_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            IEnumerable<ListViewItem> listOfSelectedItems = _crankAngleListView.SelectedItems;
            foreach (ListViewItem eachItem in listOfSelectedItems)
            {
                if (ICUtility.ConvertToDblICE(eachItem.Text) == _defaultangle)
                {
                    Melmedex.UI.Toolkit.MessageBox.Show("Default angle can not be removed");
                    continue;
                }
                _unUsedCrankAngleList.Add(ICUtility.ConvertToDblICE(eachItem.Text));
                _crankAngleList.Remove(ICUtility.ConvertToDblICE(eachItem.Text));
            }
            PopulateCAListVeiw();
            if (_crankAngleListView.Items.Count == 0)
            {
                _idToButton["removeList"].Enabled = false;
            }
            if (_unUsedCrankAngleListView.Items.Count > 0 && !_idToButton["addList"].Enabled)
            {
                _idToButton["addList"].Enabled = true;
            }
            WriteMeshInfoFile();
        }
        /// <summary>
        /// The first four checks leave each arrow enabled only when its source list has items; for
        /// example, an empty inactive list disables "&lt;&lt;". The update block then overrides
        /// this: during a run every editing button is disabled. Otherwise the four angle buttons
        /// are enabled and the arrows keep the state chosen above.
        /// </summary>
        private void DetermineButtonState()
        {
            //Angle Remonal:
            if (_unUsedCrankAngleListView.Items.Count == 0)
            {
                _idToButton["addList"].Enabled = false;
            }
            if (_crankAngleListView.Items.Count > 0 && !_idToButton["removeList"].Enabled)
            {
                _idToButton["removeList"].Enabled = true;
            }
            if (_crankAngleListView.Items.Count == 0)
            {
                _idToButton["removeList"].Enabled = false;
            }
            if (_unUsedCrankAngleListView.Items.Count > 0 && !_idToButton["addList"].Enabled)
            {
                _idToButton["addList"].Enabled = true;
            }

            //
            // Update Related.
            //
            if (_updateFlag)
            {
                _idToButton["addList"].Enabled = false;
                _idToButton["removeList"].Enabled = false;
                _idToButton["addAngle"].Enabled = false;
                _idToButton["browseAngle"].Enabled = false;
                _idToButton["removeAngle"].Enabled = false;
                _idToButton["clearMesh"].Enabled = false;
                _idToButton["Update"].Text = "Stop Update";
            }
            else
            {
                _idToButton["addAngle"].Enabled = true;
                _idToButton["browseAngle"].Enabled = true;
                _idToButton["removeAngle"].Enabled = true;
                _idToButton["clearMesh"].Enabled = true;
                _idToButton["Update"].Text = "Update KeyGrid";
            }
        }


        /// <summary>
        /// Clears and refills both views from the fields, sorting each list in place first. Each
        /// row holds angle, description, status, skewness and element count, in the same order as
        /// the columns from GetCAListView. Rows are collected into an array and added with one
        /// AddRange call; an empty list adds nothing.
        /// </summary>
        public void PopulateCAListVeiw()
        {
            //
            // Set Angle List View.
            //
            _crankAngleListView.Items.Clear();
            _crankAngleList.Sort();
            ListViewItem[] listViewItemList = new ListViewItem[_crankAngleList.Count];
            for (int i = 0; i < _crankAngleList.Count; i++)
            {
                Double a = _crankAngleList[i];
                ListViewItem item = new ListViewItem(a.ToString());
                item.SubItems.Add(_CAToDescription[_crankAngleList[i]]);
                item.SubItems.Add(_CAToMeshStatus[_crankAngleList[i]]);
                // Skewness and element count are shown only for generated meshes; any other
                // status, including "Imported", shows "0" in both columns.
                if (_CAToMeshStatus[_crankAngleList[i]] == "Mesh Generated")
                {
                    item.SubItems.Add(_CAToSkewNess[_crankAngleList[i]].ToString());
                    item.SubItems.Add(_CAToNumElement[_crankAngleList[i]].ToString());
                }
                else
                {
                    item.SubItems.Add("0");
                    item.SubItems.Add("0");
                }
                // Bold marks the default angle, and this is done only in the active list.
                if (_defaultangle == _crankAngleList[i])
                {
                    item.Font = new Melmedex.UI.Toolkit.Drawing.Font(item.Font, Melmedex.UI.Toolkit.Drawing.FontStyle.Bold);
                }
                listViewItemList[i] = item;
            }
            if (listViewItemList.Length > 0)
            {
                _crankAngleListView.Items.AddRange(listViewItemList);
            }

            //
            // Set UnUsed Angle List View.
            //
            _unUsedCrankAngleListView.Items.Clear();
            _unUsedCrankAngleList.Sort();
            ListViewItem[] listViewItemList1 = new ListViewItem[_unUsedCrankAngleList.Count];
            for (int i = 0; i < _unUsedCrankAngleList.Count; i++)
            {
                Double a = _unUsedCrankAngleList[i];
                ListViewItem item = new ListViewItem(a.ToString());
                item.SubItems.Add(_CAToDescription[_unUsedCrankAngleList[i]]);
                item.SubItems.Add(_CAToMeshStatus[_unUsedCrankAngleList[i]]);
                if (_CAToMeshStatus[_unUsedCrankAngleList[i]] == "Mesh Generated")
                {
                    item.SubItems.Add(_CAToSkewNess[_unUsedCrankAngleList[i]].ToString());
                    item.SubItems.Add(_CAToNumElement[_unUsedCrankAngleList[i]].ToString());
                }
                else
                {
                    item.SubItems.Add("0");
                    item.SubItems.Add("0");
                }
                listViewItemList1[i] = item;
            }
            if (listViewItemList1.Length > 0)
            {
                _unUsedCrankAngleListView.Items.AddRange(listViewItemList1);
            }
        }
        /// <summary>
        /// Reloads first so changes saved elsewhere are kept. It returns -1 when the angle is not
        /// in the active list, using an exact double comparison, and otherwise updates topology and
        /// mesh settings, repaints, saves and returns 1. The description changes only when
        /// lSingleEditFlag is 1.
        /// </summary>
        public int EditMeshSettingsForCA(Double iCrankAngle, string iDesciption, string iTopoType, string lMeshSettings, int lSingleEditFlag)
        {
            //who ever changed the default has to save the data back.
            //load data in derived model container
            //or the derived container should load itschlld own data 

            //load async loads data to all the containers
            loadData();
            if (!_crankAngleList.Contains(iCrankAngle))
            {
                return -1;
            }
            if (lSingleEditFlag == 1)
                _CAToDescription[iCrankAngle] = iDesciption;
            _CAMeshTopoType[iCrankAngle] = iTopoType;
            _CAToMeshSettings[iCrankAngle] = lMeshSettings;
            PopulateCAListVeiw();
            saveData();
            return 1;
        }
        /// <summary>
        /// Same reload, check and save cycle as EditMeshSettingsForCA, but changes only the
        /// description; it returns -1 for an angle not in the active list and 1 on success.
        /// </summary>
        public int EditDescriptionForCA(Double iCrankAngle, string iDesciption)
        {
            //who ever changed the default has to save the data back.
            //load data in derived model container
            //or the derived container should load itschlld own data 

            //load async loads data to all the containers
            loadData();
            if (!_crankAngleList.Contains(iCrankAngle))
            {
                return -1;
            }
            _CAToDescription[iCrankAngle] = iDesciption;
            PopulateCAListVeiw();
            saveData();
            return 1;
        }
        /// <summary>
        /// Rejects an angle within 0.1 of any active angle, returning -1, and checks the inactive
        /// list not at all. For example, with 30.0 present, 30.05 differs by 0.05 and is rejected,
        /// while 30.1 differs by about 0.10000000000000142 in double arithmetic and is accepted. On
        /// success it stores every per-angle value except a mesh file, repaints, saves, writes the
        /// mesh info and returns 1.
        /// </summary>
        public int AddItemToCAListView(Double iCrankAngle, string iDesciption, string iStatus, string iTopoType, string lMeshSettings, double iSkewness, double iNElement)
        {
            //who ever changed the default has to save the data back.
            //load data in derived model container
            //or the derived container should load its own data 

            //load async loads data to all the containers
            loadData();
            for (int i = 0; i < _crankAngleList.Count; i++)
            {
                Double diff = Math.Abs(_crankAngleList[i] - iCrankAngle);
                if (diff < 0.1)
                {
                    return -1;
                }
            }
            _crankAngleList.Add(iCrankAngle);
            _CAToDescription[iCrankAngle] = iDesciption;
            _CAToMeshStatus[iCrankAngle] = iStatus;
            _CAToSkewNess[iCrankAngle] = iSkewness;
            _CAToNumElement[iCrankAngle] = iNElement;
            _CAMeshTopoType[iCrankAngle] = iTopoType;
            _CAToMeshSettings[iCrankAngle] = lMeshSettings;
            PopulateCAListVeiw();
            saveData();
            WriteMeshInfoFile();
            return 1;
        }

        /// <summary>
        /// Returns -1 when the angle is within 0.1 of an active angle, -2 when the file selection
        /// is cancelled, and 1 after the chosen file is copied in as an imported mesh. The
        /// duplicate check uses the fields as they are, without reloading first.
        /// </summary>
        public int browseItemToCAListView(Double iCrankAngle, string iDesciption)
        {
            //the caller has to save the data

            //
            // Check if the angle already exist.
            //
            for (int i = 0; i < _crankAngleList.Count; i++)
            {
                Double diff = Math.Abs(_crankAngleList[i] - iCrankAngle);
                if (diff < 0.1)
                {
                    return -1;
                }
            }
            string sFile = ICUtility.BrowseFile("Select .msh File:", "");
            if (string.IsNullOrEmpty(sFile)) // selection has been cancelled
            {
                return -2;
            }

            //
            // Clear All Existing Mesh Related Information.
            //
            ClearCAMesh(iCrankAngle);

            //
            // Add the angle to the list.
            //
            loadData();
            _crankAngleList.Add(iCrankAngle);
            _CAToDescription[iCrankAngle] = iDesciption;
            // Imported angles get zero skewness and element count and empty topology and settings;
            // the copy command below then fills in the data for this angle.
            _CAToMeshStatus[iCrankAngle] = "Imported";
            _CAToSkewNess[iCrankAngle] = 0;
            _CAToNumElement[iCrankAngle] = 0;
            _CAMeshTopoType[iCrankAngle] = "";
            _CAToMeshSettings[iCrankAngle] = "";
            saveData();
            DataContainerReference selectedContainer = _selectedICESetupContainer;
            // The copy runs against the setup container, and the data it writes reaches the fields
            // only through the reload that follows.
            ICECopyMSHFile.InvokeAndWait(_context.CommandContext, selectedContainer, sFile, iCrankAngle);

            //
            // Reload back the data copied by backend.
            //
            loadData();
            saveData();
            WriteMeshInfoFile();
            PopulateCAListVeiw();
            return 1;
        }
        /// <summary>
        /// Reloads, then removes the angle from the active list and from every dictionary that has
        /// it. The inactive list is not changed. When a mesh file is recorded, it is deleted from
        /// the key-grid directory and the backup files are reset, and the result is then saved and
        /// written to the mesh info file.
        /// </summary>
        private void RemoveItemToCAListView(Double iCrankAngle)
        {
            //who ever changed the default has to save the data back.
            //load data in derived model container
            //or the derived container should load itschlld own data 

            //load async loads data to all the containers
            loadData();
            _crankAngleList.Remove(iCrankAngle);

            if (_CAToDescription.ContainsKey(iCrankAngle))
                _CAToDescription.Remove(iCrankAngle);
            if (_CAToMeshStatus.ContainsKey(iCrankAngle))
                _CAToMeshStatus.Remove(iCrankAngle);
            if (_CAToSkewNess.ContainsKey(iCrankAngle))
                _CAToSkewNess.Remove(iCrankAngle);
            if (_CAToNumElement.ContainsKey(iCrankAngle))
                _CAToNumElement.Remove(iCrankAngle);
            if (_CAMeshTopoType.ContainsKey(iCrankAngle))
                _CAMeshTopoType.Remove(iCrankAngle);
            if (_CAToMeshSettings.ContainsKey(iCrankAngle))
                _CAToMeshSettings.Remove(iCrankAngle);
            if (_CAToMeshFile.ContainsKey(iCrankAngle))
            {
                try
                {
                    string keygridpath = "";
                    ICUtility.getKeyGridDirectorty(ref keygridpath, null);
                    string path = System.IO.Path.Combine(keygridpath, _CAToMeshFile[iCrankAngle]);
                    // File.Delete does nothing when the file is absent. Only IOException is
                    // swallowed, so other failures, such as access being denied, propagate before
                    // the entry is removed.
                    System.IO.File.Delete(path);
                }
                catch (System.IO.IOException)
                { }
                _CAToMeshFile.Remove(iCrankAngle);
                ICUtility.ResetCrankAngleBackupFiles(iCrankAngle, null); // to fix BI3459388
            }
            saveData();
            WriteMeshInfoFile();
        }
        /// <summary>
        /// Sets the status to "Not generated" and zeroes skewness and element count, for keys that
        /// exist only. Description, topology and settings are kept. Saving happens only on the
        /// mesh-file branch, through WriteMeshInfoFile.
        /// </summary>
        private void ClearCAMesh(Double iCrankAngle)
        {
            //reset the item to empty mesh
            if (_CAToMeshStatus.ContainsKey(iCrankAngle))
                _CAToMeshStatus[iCrankAngle] = "Not generated";
            if (_CAToSkewNess.ContainsKey(iCrankAngle))
                _CAToSkewNess[iCrankAngle] = 0;
            if (_CAToNumElement.ContainsKey(iCrankAngle))
                _CAToNumElement[iCrankAngle] = 0;
            if (_CAToMeshFile.ContainsKey(iCrankAngle))
            {
                //delete the mesh file
                try
                {
                    string keygridpath = "";
                    ICUtility.getKeyGridDirectorty(ref keygridpath, null);
                    string path = System.IO.Path.Combine(keygridpath, _CAToMeshFile[iCrankAngle]);
                    System.IO.File.Delete(path);
                }
                catch (System.IO.IOException)
                { }
                _CAToMeshFile.Remove(iCrankAngle);
                ICUtility.ResetCrankAngleBackupFiles(iCrankAngle, null); // to fix BI3459388
                WriteMeshInfoFile();
            }
        }

        /// <summary>
        /// The order matters: saving first lets the mesh info writer see the current fields, and
        /// reloading afterwards brings back anything the writer changed on the entity.
        /// </summary>
        private void WriteMeshInfoFile()
        {
            saveData();
            ICUtility.WriteMeshInfoFile(this._context.CommandContext);
            loadData(); // to update empty control for crank angle

        }
        /// <summary>
        /// Builds a multi-select list view whose five columns match the sub-item order written by
        /// PopulateCAListVeiw. Sorting is off, so rows keep the ascending order of the sorted
        /// lists.
        /// </summary>
        private ListView GetCAListView()
        {
            ListView currentAngleList = new ListView();
            currentAngleList.IsMultiSelectable = true;
            currentAngleList.AreColumnsReorderable = true;
            currentAngleList.IsHeaderClickable = true;
            currentAngleList.Sorting = SortOrder.None;
            _utility.AddListViewColumnHeader(currentAngleList, "Crank Angle", HorizontalAlignment.Left, 50);
            _utility.AddListViewColumnHeader(currentAngleList, "Description", HorizontalAlignment.Left, 100);
            _utility.AddListViewColumnHeader(currentAngleList, "Status", HorizontalAlignment.Left, 100);
            _utility.AddListViewColumnHeader(currentAngleList, "Skewness", HorizontalAlignment.Left, 70);
            _utility.AddListViewColumnHeader(currentAngleList, "No. of Elements", HorizontalAlignment.Left, 100);
            return currentAngleList;
        }
        /// <summary>
        /// Lays out a grid of seven columns (3, 20, 30, 2, 13, 30 and 2 percent) and six rows (10,
        /// 10, 20, 10, 30 and 20 percent). The active list sits above the "&lt;&lt;" and "&gt;&gt;"
        /// buttons, with the inactive list below them and the angle buttons and progress panel to
        /// the right. Mouse handlers are attached only to the active list, so the inactive list has
        /// no menu or double-click edit.
        /// </summary>
        private TableLayoutPanel InitializeCAPanel()
        {
            int nCol = 10;
            int each = 100 / nCol;
            TableLayoutPanel tableLayout = new TableLayoutPanel();
            //
            // Add Colums
            //
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 3);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 20);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 30);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 2);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 13);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 30);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 2);

            //
            // Add Rows
            //
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 10);
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 10);
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 20);
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 10);
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 30);
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 20);

            _crankAngleListView = GetCAListView();
            _crankAngleListView.MouseDown += new MouseEventDelegate(crankAnglelist_mousedown);
            _crankAngleListView.MouseDoubleClick += new MouseEventDelegate(caList_doubleclick);
            _unUsedCrankAngleListView = GetCAListView();
            ListBox labelSites = new ListBox();

            int col = 0; int row = 1;
            _idToLabel["Selected Angles"] = _utility.GetLabel("Active Angles");
            tableLayout.Controls.Add(_idToLabel["Selected Angles"], col, row);
            _idToLabel["Removed Angles"] = _utility.GetLabel("Inactive Angles");
            tableLayout.Controls.Add(_idToLabel["Removed Angles"], col, row + 4);

            tableLayout.Controls.Add(_crankAngleListView, col + 1, row, 4, 3);
            tableLayout.Controls.Add(_unUsedCrankAngleListView, col + 1, row + 4, 4, 1);

            _idToButton["addList"] = _utility.GetButton("<<");
            _idToButton["addList"].Click += new EventDelegate(addAngleList_Click);
            tableLayout.Controls.Add(_idToButton["addList"], col + 1, row + 3);

            _idToButton["removeList"] = _utility.GetButton(">>");
            _idToButton["removeList"].Click += new EventDelegate(removeAngleList_Click);
            tableLayout.Controls.Add(_idToButton["removeList"], col + 3, row + 3);

            tableLayout.Controls.Add(InitilizeCrankAngleButtonPanelPanel(), col + 5, row, 1, 4);
            tableLayout.Controls.Add(InitilizeProgressPanelPanel(), col + 5, row + 4, 1, 1);

            _rightclickMenu.Visible = false;
            MenuItem miDefault = new MenuItem();
            miDefault.Text = "Set default angle";
            miDefault.Clicked += new MenuItemClickEventDelegate(menuitem_click);
            _rightclickMenu.Items.Add(miDefault);
            MenuItem miedit = new MenuItem();
            miedit.Text = "Edit angle";
            miedit.Clicked += new MenuItemClickEventDelegate(menuitemedit_click);
            _rightclickMenu.Items.Add(miedit);
            // Both views exist by this point, so the first paint can fill them.
            PopulateCAListVeiw();
            return tableLayout;
        }
        /// <summary>
        /// Stacks the add, browse, delete and reset buttons in column 1 of the grid; their keys are
        /// those DetermineButtonState enables and disables.
        /// </summary>
        private TableLayoutPanel InitilizeCrankAngleButtonPanelPanel()
        {
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
            int col = 1; int row = 0;

            _idToButton["addAngle"] = _utility.GetButton("Add Angle");
            _idToButton["addAngle"].Click += new EventDelegate(addAngle_Click);
            buttonPanel.Controls.Add(_idToButton["addAngle"], col, row);

            _idToButton["browseAngle"] = _utility.GetButton("Browse Angle");
            _idToButton["browseAngle"].Click += new EventDelegate(browseAngle_Click);
            buttonPanel.Controls.Add(_idToButton["browseAngle"], col, row + 1);

            _idToButton["removeAngle"] = _utility.GetButton("Delete Angle");
            _idToButton["removeAngle"].Click += new EventDelegate(removeAngle_Click);
            buttonPanel.Controls.Add(_idToButton["removeAngle"], col, row + 2);

            _idToButton["clearMesh"] = _utility.GetButton("Reset Angle");
            _idToButton["clearMesh"].Click += new EventDelegate(clearMesh_Click);
            buttonPanel.Controls.Add(_idToButton["clearMesh"], col, row + 3);
            return buttonPanel;
        }
        /// <summary>
        /// Creates the progress bar hidden with a 0 to 10 range and the "Progress Status" label.
        /// The status and update methods write to both, so this panel must be built before any of
        /// them is called.
        /// </summary>
        private TableLayoutPanel InitilizeProgressPanelPanel()
        {
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 50);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
            _ProgressBar = new ProgressBar();
            _ProgressBar.Minimum = 0;
            _ProgressBar.Value = 0;
            _ProgressBar.Maximum = 10;
            _ProgressBar.Hide();
            _ProgressBar.MaximumSize = new Melmedex.UI.Toolkit.Drawing.Size(150, 20);
            buttonPanel.Controls.Add(_ProgressBar, 0, 0);
            _idToLabel["Progress Status"] = _utility.GetLabel("");
            buttonPanel.Controls.Add(_idToLabel["Progress Status"], 1, 0);
            return buttonPanel;
        }
        /// <summary>
        /// Places the update group box and the Close button; Close is stored under the "Cancel" key
        /// and runs cancel_Click.
        /// </summary>
        private TableLayoutPanel InitilizeButtonPanel()
        {
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 45);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);

            //
            // Update Button
            //
            _idToButton["Cancel"] = _utility.GetButton("Close");
            _idToButton["Cancel"].Click += new EventDelegate(cancel_Click);
            buttonPanel.Controls.Add(InitializeUpdateButtonGroupBox(), 0, 0, 2, 1);
            buttonPanel.Controls.Add(_idToButton["Cancel"], 1, 2);
            return buttonPanel;
        }

        private GroupBox InitializeUpdateButtonGroupBox()
        {
            GroupBox newGroupBox = new GroupBox(Message.Format(""));
            newGroupBox.SetControl(InitilizeUpdateButtonPanel());
            return newGroupBox;
        }
        /// <summary>
        /// Creates the Update button and the slave-update check box. The check box is ticked when
        /// IsDuplicateSystem is set, and it is locked when the key-grid system type is not the
        /// master type. Because the state-changed handler is attached before IsChecked is set, that
        /// assignment also writes IsDuplicateSystem back through duplicateSystem_Checked.
        /// </summary>
        private TableLayoutPanel InitilizeUpdateButtonPanel()
        {
            int nCol = 1;
            int each = 100 / nCol;
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
            int col = 0; int row = 0;

            _idToButton["Update"] = _utility.GetButton("Update KeyGrid");
            _idToButton["Update"].Click += new EventDelegate(update_Click);
            buttonPanel.Controls.Add(_idToButton["Update"], col + 1, row);

            _idCheckBox["UpdatePrallel"] = _utility.GetCheckBox();
            _idCheckBox["UpdatePrallel"].Text = "Update with slave KeyGrid system";
            _idCheckBox["UpdatePrallel"].CheckStateChanged += new EventDelegate(duplicateSystem_Checked);
            buttonPanel.Controls.Add(_idCheckBox["UpdatePrallel"], col, row);
            bool slavesystem = (bool)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, _iceSetupRef, "IsDuplicateSystem");
            int keygridtype = (int)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, _iceSetupRef, "KeyGridSytemType");
            if (slavesystem)
            {
                _idCheckBox["UpdatePrallel"].IsChecked = true;

                if (keygridtype != (int)ICUtility.KeyGridSystemType.Master) // not master
                {
                    _idCheckBox["UpdatePrallel"].Enabled = false;
                }
            }
            return buttonPanel;
        }

        private GroupBox InitializeCAListGroupBox()
        {
            // SET the group box panel
            GroupBox optionGroupBox = new GroupBox(Message.Format(""));
            optionGroupBox.SetControl(InitializeCAPanel());
            return optionGroupBox;
        }
        /// <summary>
        /// Builds the main panel with size limits of 675 by 425 up to 750 by 500 and rows of 82 and
        /// 18 percent, and installs it as the dialog's content. When an update run is already
        /// active, the dialog attaches to that updater and shows progress before
        /// DetermineButtonState sets the final button state.
        /// </summary>
        private void BuildDialog()
        {
            _mainPanel = new TableLayoutPanel();
            var maxSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth, initHeight);
            var minSize = new Melmedex.UI.Toolkit.Drawing.Size(initWidth - 75, initHeight - 75);
            _mainPanel.MaximumSize = maxSize;
            _mainPanel.MinimumSize = minSize;
            _mainPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 82);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 18);

            //
            // Add to main panel.
            //
            int iCol = 0;
            int iRow = 0;
            _groupBoxListPanel = InitializeCAListGroupBox();
            _mainPanel.Controls.Add(_groupBoxListPanel, iCol, iRow); iCol++;
            _mainPanel.Controls.Add(InitilizeButtonPanel(), iCol, iRow); iCol++;

            //
            // Detach from view and set it as control.
            //
            this.SetControl(_mainPanel);
            //
            //Back door implementation of update thread
            if (KeyGridUpdater._updaterActive != null && KeyGridUpdater._isUpdteActive)
            {
                KeyGridUpdater._updaterActive.SetCADialog(this);
                _updateFlag = true;
                KeyGridUpdater._updaterActive.UpdateUIDialog(); //Order important otherwise IsChecked will fire UI changed event.
                // The progress range uses the same three steps per active angle as update_Click,
                // so reopening during a run keeps the same scale.
                _ProgressBar.Maximum = _crankAngleList.Count * 3;
                _ProgressBar.Show();
                _updateFlag = true;
                Focus();
            }
            DetermineButtonState();
        }
        /// <summary>
        /// For each active angle whose status is neither "Mesh Generated" nor "Imported", deletes
        /// its mesh files and resets its backup files through ICUtility; the fields themselves are
        /// not changed.
        /// </summary>
        private void CleanBeforeUpdate()
        {
            for (int i = 0; i < _crankAngleList.Count; i++)
            {
                if (!(_CAToMeshStatus[_crankAngleList[i]] == "Mesh Generated") && !(_CAToMeshStatus[_crankAngleList[i]] == "Imported"))
                {
                    //
                    // Clean bad meshes.
                    //
                    ICUtility.CleanMeshFiles(_crankAngleList[i], _context.CommandContext);
                    ICUtility.ResetCrankAngleBackupFiles(_crankAngleList[i], _context.CommandContext);
                }
            }
        }
        /// <summary>
        /// Ends the update state in the UI: clears the status label, hides the progress bar, clears
        /// _updateFlag and re-enables the editing buttons through DetermineButtonState.
        /// </summary>
        public void TerminateUpdation()
        {
            _idToLabel["Progress Status"].Text = "";
            _ProgressBar.Hide();
            _updateFlag = false;
            DetermineButtonState();
        }
    }
}
