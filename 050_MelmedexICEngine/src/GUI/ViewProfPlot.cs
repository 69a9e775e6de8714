/*
 * Provides a profile editor dialog in which the user picks a profile and two of its quantities,
 * then sees their values as an editable two-column grid and as a chart, and can save, remove or
 * re-read profile data through ICUtility. The constructor builds the combos, grid and chart
 * through BuildUI, and after that combo selection events drive replotting. The field
 * _plotGraphOption acts as a shared gate: 2 while combos are being refilled, so their events are
 * ignored; 1 when a plot is requested; and 0 after a plot, so later calls to plotChartsTable,
 * PopulateGridView and PopulateChart return at once. The chart is drawn from whatever the grid
 * holds, so unsaved grid edits appear in the chart until the axes change.
 */
using System.Collections.Generic;

using Melmedex.Utilities;
using Melmedex.UI.Toolkit;
using UDrawingColor = Melmedex.UI.Toolkit.Drawing.Color;
using Melmedex.UI.Toolkit.Drawing;
using GNodes = Melviren.SceneGraph.Nodes;
using GView = Melviren.SceneGraph.View;
using Melmedex.ICEngine.Charts;

namespace Melmedex.ICEngine.GUI
{
    public class ViewProfPlot : Dialog
    {
        /// <summary>
        /// Initial dialog size. BuildDialog also uses it to bound the main panel and lets the panel
        /// shrink by 25 in each direction, e.g. 700x600 gives a minimum of 675x575.
        /// </summary>
        int initWidth = 700;
        int initHeight = 600;
        /// <summary>
        /// Only one of these two owners is set, depending on which constructor ran; read_Click uses
        /// _dialog when it is non-null and otherwise _dialogForte.
        /// </summary>
        BCSettingDialog _dialog;
        ICEDialogForte _dialogForte;
        TableLayoutPanel _mainPanel;
        BasicChart _chart;
        GView.SceneGraphView _view;
        /// <summary>
        /// Controls are keyed by the same display names used for their labels, e.g. "Profiles" or
        /// "X Axis". The dictionary indexer throws on a missing key, so every lookup must match the
        /// names added in InitializeControls.
        /// </summary>
        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        int _operation;
        UtilityClass _utility = new UtilityClass();
        GridView _gridView;
        /// <summary>
        /// Set when the profile or axes change, so the next plot rebuilds the grid from stored data
        /// instead of reusing its current rows. While it is set, cell edits are not counted as
        /// unsaved changes.
        /// </summary>
        bool _gridAxisChangedFlag;
        /// <summary>
        /// Plot gate: 0 means nothing is pending, 1 means a plot is requested, and 2 means combos
        /// are being repopulated, during which style and axis selection events are ignored.
        /// </summary>
        int _plotGraphOption = 1;
        /// <summary>
        /// True while the grid holds edits that SaveGridViewData has not written yet; RsSaveQsn
        /// checks it when the dialog closes.
        /// </summary>
        bool _gridViewEdited;
        ContextMenu _rightclickMenu = new ContextMenu();

        /// <summary>
        /// BuildUI binds the chart to the view, and the Closed handler unbinds it again.
        /// </summary>
        public ViewProfPlot(GView.SceneGraphView view, BCSettingDialog dialog, int iOperation)
        {
            _view = view;
            _dialog = dialog;
            _operation = iOperation;

            this.Location = new Point(100, 150);
            this.Closed += GraphicsDisplay_Closed;
            BuildUI();
        }
        public ViewProfPlot(GView.SceneGraphView view, ICEDialogForte dialog, int iOperation)
        {
            _view = view;
            _dialogForte = dialog;
            _operation = iOperation;

            this.Location = new Point(100, 150);
            this.Closed += GraphicsDisplay_Closed;
            BuildUI();
        }
        /// <summary>
        /// Releases the chart and clears the view's binding, so the scene graph view no longer
        /// refers to this dialog's chart after closing.
        /// </summary>
        void GraphicsDisplay_Closed(object sender, EventArgs args)
        {
            _chart.CleanUp();
            _view.Bind = null;
        }
        void BuildUI()
        {
            Text = "Profile Editor";
            Size = new Size(initWidth, initHeight);
            BuildDialog();
        }
        private void DetermineButtonState()
        {
        }
        void BuildDialog()
        {
            // InitializeMainPanel places the labels, combos and grid that InitializeControls
            // creates, so InitializeControls must run first.
            InitializeControls();
            _mainPanel = InitializeMainPanel();

            Size sizeMax = new Size();
            Size sizeMin = new Size();
            sizeMax.Height = initHeight;
            sizeMax.Width = initWidth;
            sizeMin.Height = initHeight - 25;
            sizeMin.Width = initWidth - 25;

            _mainPanel.MaximumSize = sizeMax;
            _mainPanel.MinimumSize = sizeMin;

            SetControl(_mainPanel);
        }
        /// <summary>
        /// Three rows (20, 70 and 10 percent) and two columns (30 and 70 percent) hold the plot
        /// selectors, the grid, the chart view and the button row.
        /// </summary>
        TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel mainPanel = new TableLayoutPanel();
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 20);
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 70);
            mainPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 70);

            mainPanel.Controls.Add(InitializePlotPanel(), 0, 0, 1, 2);
            mainPanel.Controls.Add(_gridView, 1, 0, 1, 1);
            mainPanel.Controls.Add(_view.Control, 1, 1, 1, 1);
            mainPanel.Controls.Add(InitializeOkButtonPanel(), 2, 0, 1, 2);

            //Populate values
            PopulateStyles();
            // PopulateStyles has already run at this point, so the "Step" and "Spline" items that
            // setItem selects below and in profile_Changed already exist.
            PopulateProfileNames();
            // Only on Linux are the axis combos filled and a first plot drawn here. TIMESTEP
            // profiles default to the Step style and all other profiles to Spline.
            if (ICUtility.IsLinux)
            {
                PopulateQntyNames();
                if (_idToCombo["Profiles"].Text == "TIMESTEP")
                {
                    _idToCombo["Chart Style"].setItem("Step");
                }
                else
                {
                    _idToCombo["Chart Style"].setItem("Spline");
                }
                plotChartsTable();
            }
            return mainPanel;
        }
        TableLayoutPanel InitializePlotPanel()
        {
            TableLayoutPanel plotPanel = new TableLayoutPanel();
            plotPanel.Rows.Add(TableLayoutSizeType.Percent, 25);
            plotPanel.Rows.Add(TableLayoutSizeType.Percent, 25);
            plotPanel.Rows.Add(TableLayoutSizeType.Percent, 25);
            plotPanel.Rows.Add(TableLayoutSizeType.Percent, 25);
            plotPanel.Columns.Add(TableLayoutSizeType.Percent, 33);
            plotPanel.Columns.Add(TableLayoutSizeType.Percent, 33);
            plotPanel.Columns.Add(TableLayoutSizeType.Percent, 34);
            plotPanel.Controls.Add(_idToLabel["Profiles"], 0, 0);
            plotPanel.Controls.Add(_idToCombo["Profiles"] as Control, 1, 0);
            plotPanel.Controls.Add(_idToLabel["Chart Style"], 0, 1);
            plotPanel.Controls.Add(_idToCombo["Chart Style"] as Control, 1, 1);
            List<string> names = new List<string>();
            names.Add("X Axis");
            names.Add("Y Axis");
            for (int i = 0; i < names.Count; i++)
            {
                // iCurIndex restarts at 2 on every pass, so each axis label goes at index 2 and
                // its combo at index 3, with i as the other index.
                int iCurIndex = 2;
                plotPanel.Controls.Add(_idToLabel[names[i]], iCurIndex, i);
                iCurIndex++;
                plotPanel.Controls.Add(_idToCombo[names[i]] as Control, iCurIndex, i);
            }
            return plotPanel;
        }
        /// <summary>
        /// Five equal slots hold Save, Read File, Remove Profile, Plot and Close. Save starts
        /// disabled and is enabled once the grid has edits.
        /// </summary>
        TableLayoutPanel InitializeOkButtonPanel()
        {
            TableLayoutPanel okButtonPanel = new TableLayoutPanel();
            okButtonPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            okButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            okButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            okButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            okButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 20);
            okButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 20);

            _idToButton["Save"] = _utility.GetButton("Save");
            _idToButton["Save"].Click += save_Click;
            okButtonPanel.Controls.Add(_idToButton["Save"], 0, 0);
            _idToButton["Save"].Enabled = false;

            _idToButton["Read File"] = _utility.GetButton("Read File");
            _idToButton["Read File"].Click += read_Click;
            okButtonPanel.Controls.Add(_idToButton["Read File"], 0, 1);

            _idToButton["Remove Profile"] = _utility.GetButton("Remove Profile");
            _idToButton["Remove Profile"].Click += remove_Click;
            okButtonPanel.Controls.Add(_idToButton["Remove Profile"], 0, 2);

            _idToButton["Plot"] = _utility.GetButton("Plot");
            _idToButton["Plot"].Click += plot_Click;
            okButtonPanel.Controls.Add(_idToButton["Plot"], 0, 3);

            _idToButton["Close"] = _utility.GetButton("Close");
            _idToButton["Close"].Click += close_Click;
            okButtonPanel.Controls.Add(_idToButton["Close"], 0, 4);
            return okButtonPanel;
        }
        /// <summary>
        /// Writes the grid back to the profile data, then marks nothing as pending so closing does
        /// not prompt again.
        /// </summary>
        void save_Click(object sender, EventArgs args)
        {
            SaveGridViewData();
            _gridViewEdited = false;
        }
        /// <summary>
        /// Offers to save pending grid edits and then closes whatever the answer is, so choosing
        /// Cancel in the prompt does not keep the dialog open.
        /// </summary>
        void close_Click(object sender, EventArgs args)
        {
            RsSaveQsn();
            Close();
        }
        /// <summary>
        /// Removes the selected quantities' data and rebuilds the profile list. On Linux it also
        /// refills the axis combos and forces a replot with a rebuilt grid.
        /// </summary>
        void remove_Click(object sender, EventArgs args)
        {
            RemoveViewData();
            PopulateProfileNames();
            if (ICUtility.IsLinux)
            {
                PopulateQntyNames();
                _plotGraphOption = 1;
                AxesChanged();
            }
        }
        /// <summary>
        /// Reloads profile files through whichever owner dialog was supplied, then refreshes the
        /// combos. On Linux, setting the gate to 1 and the axis flag makes the next plot rebuild
        /// the grid from the newly read data.
        /// </summary>
        void read_Click(object sender, EventArgs args)
        {
            if (_dialog != null)
            {
                _dialog.readProfileFiles();
            }
            else
            {
                _dialogForte.readProfileFiles();
            }
            PopulateProfileNames();
            if (ICUtility.IsLinux)
            {
                PopulateQntyNames();
                _plotGraphOption = 1;
                _gridAxisChangedFlag = true;
                plotChartsTable();
            }
            Focus();
        }
        /// <summary>
        /// Setting the gate to 1 lets plotChartsTable run after an earlier plot left the gate at 0.
        /// The grid is not rebuilt unless the axes changed, so the chart redraws the current grid
        /// contents, unsaved edits included.
        /// </summary>
        void plot_Click(object sender, EventArgs args)
        {
            _plotGraphOption = 1;
            plotChartsTable();
        }
        public void plotChartsTable()
        {
            if (_plotGraphOption == 0)
            {
                return;
            }
            // Profile data is looked up by the profile name and the quantity name joined with a
            // space; for example, profile "P1" with X quantity "Time" gives "P1 Time".
            string xAxis = _idToCombo["Profiles"].Text + " " + _idToCombo["X Axis"].Text;
            string yAxis = _idToCombo["Profiles"].Text + " " + _idToCombo["Y Axis"].Text;
            List<double> vVar1 = new List<double>();
            List<double> vVar2 = new List<double>();

            ICUtility.GetProfileDataFromName(xAxis, ref vVar1);
            ICUtility.GetProfileDataFromName(yAxis, ref vVar2);

            // A count mismatch only warns, and plotting goes on; PopulateGridView then keeps the
            // shorter length.
            if (vVar1.Count != vVar2.Count)
            {
                MessageBox.Show("X and Y variables count doesnt match.\nPlease check the profile");
            }

            string xAxisName = ICUtility.GetQntyNameFromProfie(xAxis);
            string yAxisName = ICUtility.GetQntyNameFromProfie(yAxis);

            // The grid is refilled from stored data only after an axis change or when it has no
            // columns yet; otherwise the existing rows, with any edits, are kept.
            if (_gridAxisChangedFlag || _gridView.ColumnCount <= 0)
            {
                PopulateGridView(xAxisName, yAxisName, vVar1, vVar2);
                _gridAxisChangedFlag = false;
            }
            PopulateChart(xAxisName, yAxisName);
            // Closing the gate makes later calls do nothing until a handler sets it to 1 or 2
            // again.
            _plotGraphOption = 0;
        }
        /// <summary>
        /// All four combos start empty; PopulateStyles, PopulateProfileNames and PopulateQntyNames
        /// fill them later. The chart is created and bound to the view here, so it exists before
        /// any plot.
        /// </summary>
        void InitializeControls()
        {
            List<string> names = new List<string>();

            names.Add("Profiles");
            names.Add("Chart Style");
            names.Add("X Axis");
            names.Add("Y Axis");

            List<string> listValues = new List<string>();

            listValues.Clear();

            for (int iLoopcount = 0; iLoopcount < names.Count; iLoopcount++)
            {
                _idToLabel[names[iLoopcount]] = _utility.GetLabel(names[iLoopcount]);
                _idToCombo[names[iLoopcount]] = _utility.GetCombo(listValues, 0);
                _idToInputControl[names[iLoopcount]] = _idToCombo[names[iLoopcount]] as Control;
            }
            _idToCombo["Profiles"].SelectionChanged += profile_Changed;
            _idToCombo["Chart Style"].SelectionChanged += style_Changed;
            _idToCombo["X Axis"].SelectionChanged += axes_Changed;
            _idToCombo["Y Axis"].SelectionChanged += axes_Changed;

            _gridView = new GridView();
            _chart = new BasicChart();
            _view.Bind = _chart.Create();

            _gridView.AfterCellEdit += gridView_Changed;
            _gridView.MouseDown += gridView_mousedown;
            // The row menu stays hidden until a right mouse press on the grid shows it.
            _rightclickMenu.Visible = false;
            MenuItem newBelow = new MenuItem();
            newBelow.Text = "Insert Row Below";
            newBelow.Clicked += menuitem_click;
            _rightclickMenu.Items.Add(newBelow);
            MenuItem newAbove = new MenuItem();
            newAbove.Text = "Insert Row Above";
            newAbove.Clicked += menuitem_click;
            _rightclickMenu.Items.Add(newAbove);
            MenuItem deleteRow = new MenuItem();
            deleteRow.Text = "Delete Row";
            deleteRow.Clicked += menuitem_click;
            _rightclickMenu.Items.Add(deleteRow);
        }
        /// <summary>
        /// Only a right mouse button press opens the row menu, at the current cursor position.
        /// </summary>
        void gridView_mousedown(object sender, MouseEventArgs args)
        {
            if (args.Button != MouseButton.Right)
            {
                return;
            }
            _rightclickMenu.Show(Cursor.Position);
        }
        /// <summary>
        /// The menu item is identified by its Text, and any item other than the two insert entries
        /// deletes a row. The row comes from the first selected cell: a selection starting at row 3
        /// inserts at 4 for Below or at 3 for Above, or else removes row 3. With no selection,
        /// nothing changes.
        /// </summary>
        void menuitem_click(object sender, EventArgs args)
        {
            MenuItem curMenu = (MenuItem)sender;
            if (_gridView.SelectedCells.Count == 0)
            {
                return;
            }
            int index = _gridView.SelectedCells[0].StartRowIndex;
            if (curMenu.Text == "Insert Row Below")
            {
                AddRow(index + 1);
                _gridViewEdited = true;
            }
            else if (curMenu.Text == "Insert Row Above")
            {
                AddRow(index);
                _gridViewEdited = true;
            }
            else
            {
                _gridView.Rows.RemoveAt(index);
                _gridViewEdited = true;
            }
            _idToButton["Save"].Enabled = true;
            _rightclickMenu.Visible = false;
        }
        /// <summary>
        /// Inserts an editable row at iIndex with both cells set to 0. SaveGridViewData and
        /// PopulateChart cast every cell to GridViewTextCell, so the new row must hold text cells.
        /// </summary>
        void AddRow(int iIndex)
        {
            _gridView.Rows.InsertAt(iIndex);
            GridViewTextCell textCell0 = new GridViewTextCell();
            textCell0.ReadOnly = false;
            textCell0.Text = 0.ToString();
            _gridView.Cells.SetCell(iIndex, 0, textCell0);

            GridViewTextCell textCell1 = new GridViewTextCell();
            textCell1.ReadOnly = false;
            textCell1.Text = 0.ToString();
            _gridView.Cells.SetCell(iIndex, 1, textCell1);
        }
        /// <summary>
        /// Edits count as unsaved only while the axis-changed flag is clear. For the TIMESTEP
        /// profile, an edit also raises ICUtility's time-step-changed flag.
        /// </summary>
        void gridView_Changed(object sender, GridViewCellEditEventArgs args)
        {
            if (_gridAxisChangedFlag == false)
            {
                _gridViewEdited = true;
                _idToButton["Save"].Enabled = true;
            }
            if (_idToCombo["Profiles"].Text == "TIMESTEP")
            {
                ICUtility.setTimeStepChFlag(true);
            }
        }
        /// <summary>
        /// Sets the gate to 2 first, so any style or axis events raised while the style is chosen
        /// and the axis combos are refilled are ignored. AxesChanged then runs one replot with a
        /// rebuilt grid.
        /// </summary>
        void profile_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            _plotGraphOption = 2;
            if (_idToCombo["Profiles"].Text == "TIMESTEP")
            {
                _idToCombo["Chart Style"].setItem("Step");
            }
            else
            {
                _idToCombo["Chart Style"].setItem("Spline");
            }
            PopulateQntyNames();
            AxesChanged();
        }
        /// <summary>
        /// Ignored while combos are being refilled; otherwise it redraws with the new style without
        /// rebuilding the grid, unless an axis change is still pending.
        /// </summary>
        void style_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            if (_plotGraphOption == 2)
            {
                return;
            }
            _plotGraphOption = 1;
            plotChartsTable();
        }
        /// <summary>
        /// Ignored while combos are being refilled, so refilling both axis combos does not trigger
        /// a replot for each selection.
        /// </summary>
        void axes_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            if (_plotGraphOption == 2)
            {
                return;
            }
            _plotGraphOption = 1;
            AxesChanged();
        }
        /// <summary>
        /// Forces the grid to be rebuilt from stored data, which replaces any unsaved edits, so the
        /// edited flag is cleared and Save is disabled afterwards.
        /// </summary>
        void AxesChanged()
        {
            _gridAxisChangedFlag = true;
            plotChartsTable();
            _gridViewEdited = false;
            _idToButton["Save"].Enabled = false;
        }
        /// <summary>
        /// Asks only when there are unsaved edits. Yes saves, and the edited flag is cleared for
        /// every answer, including No and Cancel.
        /// </summary>
        void RsSaveQsn()
        {
            if (_gridViewEdited)
            {
                string sQuestion = "Grid view seems to be edited." + "\n" + " Do you want to save changes ?";
                DialogResult result = MessageBox.Show(this, sQuestion, "Set Default", MessageBoxType.Question, MessageBoxButtons.YesNoCancel, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    SaveGridViewData();
                }
                _gridViewEdited = false;
            }
        }
        /// <summary>
        /// Reads every grid row and converts both cells with ConvertToDblICE. It writes the X
        /// column and the Y column back under the same "profile quantity" names that
        /// plotChartsTable reads.
        /// </summary>
        void SaveGridViewData()
        {
            string xAxis = _idToCombo["Profiles"].Text + " " + _idToCombo["X Axis"].Text;
            string yAxis = _idToCombo["Profiles"].Text + " " + _idToCombo["Y Axis"].Text;
            List<double> vVar1 = new List<double>();
            List<double> vVar2 = new List<double>();
            for (int iIndex = 0; iIndex < _gridView.RowCount; iIndex++)
            {
                GridViewTextCell txtXCell = (GridViewTextCell)_gridView.Cells[iIndex, 0];
                vVar1.Add(ICUtility.ConvertToDblICE(txtXCell.Text));
                GridViewTextCell txtYCell = (GridViewTextCell)_gridView.Cells[iIndex, 1];
                vVar2.Add(ICUtility.ConvertToDblICE(txtYCell.Text));
            }
            ICUtility.SetProfileDataFromName(xAxis, vVar1);
            ICUtility.SetProfileDataFromName(yAxis, vVar2);
            _idToButton["Save"].Enabled = false;
        }
        /// <summary>
        /// Refuses any profile whose name contains TIMESTEP, which is a looser test than the exact
        /// match used elsewhere. For other profiles, it passes the names built from both selected
        /// quantities to RemoveProfileDataFromName.
        /// </summary>
        void RemoveViewData()
        {
            if (_idToCombo["Profiles"].Text.Contains("TIMESTEP"))
            {
                MessageBox.Show("Time step profile cant be deleted.");
                return;
            }
            string xAxis = _idToCombo["Profiles"].Text + " " + _idToCombo["X Axis"].Text;
            string yAxis = _idToCombo["Profiles"].Text + " " + _idToCombo["Y Axis"].Text;
            ICUtility.RemoveProfileDataFromName(xAxis);
            ICUtility.RemoveProfileDataFromName(yAxis);
        }
        /// <summary>
        /// Clears the grid and rebuilds two editable columns headed by the quantity names. The row
        /// count is the shorter of the two lists, e.g. 5 X values and 3 Y values give 3 rows, and
        /// the extra X values are dropped.
        /// </summary>
        void PopulateGridView(string iXAxis, string iYAxis, List<double> iVar1, List<double> iVar2)
        {
            if (_plotGraphOption == 0)
            {
                return;
            }
            _gridView.Columns.Clear();
            _gridView.Rows.Clear();
            _gridView.Clear();
            _gridView.ColumnHeadersVisible = true;
            _gridView.Columns.Add();
            _gridView.Columns.Add();
            _gridView.Columns[0].Text = iXAxis;
            _gridView.Columns[1].Text = iYAxis;
            int noOfRow = iVar1.Count;
            if (iVar2.Count < iVar1.Count)
            {
                noOfRow = iVar2.Count;
            }
            for (int iIndex = 0; iIndex < noOfRow; iIndex++)
            {
                GridViewTextCell textCell0 = new GridViewTextCell();
                textCell0.ReadOnly = false;
                textCell0.Text = iVar1[iIndex].ToString();
                _gridView.Cells.SetCell(iIndex, 0, textCell0);

                GridViewTextCell textCell1 = new GridViewTextCell();
                textCell1.ReadOnly = false;
                textCell1.Text = iVar2[iIndex].ToString();
                _gridView.Cells.SetCell(iIndex, 1, textCell1);
            }
            _gridView.Size = _gridView.GetPreferredSize();
        }
        /// <summary>
        /// Reads the points back from the grid rather than from stored profile data, so the chart
        /// matches what the user sees and has edited. Each cell is parsed with ConvertToDblICE.
        /// </summary>
        void PopulateChart(string iXAxis, string iYAxis)
        {
            if (_plotGraphOption == 0)
            {
                return;
            }
            List<double> vVar1 = new List<double>();
            List<double> vVar2 = new List<double>();
            for (int iIndex = 0; iIndex < _gridView.RowCount; iIndex++)
            {
                GridViewTextCell txtXCell = (GridViewTextCell)_gridView.Cells[iIndex, 0];
                vVar1.Add(ICUtility.ConvertToDblICE(txtXCell.Text));
                GridViewTextCell txtYCell = (GridViewTextCell)_gridView.Cells[iIndex, 1];
                vVar2.Add(ICUtility.ConvertToDblICE(txtYCell.Text));
            }
            _chart.ClearDataPoints();
            _chart.SetAxisNames(iXAxis, iYAxis);
            _chart.AddDataPointsToChart(vVar1, vVar2);
            setChartStyle();
        }
        /// <summary>
        /// Fills the style combo with the three texts that setChartStyle recognises.
        /// </summary>
        public void PopulateStyles()
        {
            _idToCombo["Chart Style"].AddItem("Spline");
            _idToCombo["Chart Style"].AddItem("Step");
            _idToCombo["Chart Style"].AddItem("Line");
        }
        /// <summary>
        /// Maps the selected style text to the chart's VariableStyle; any other text leaves the
        /// chart's style unchanged.
        /// </summary>
        public void setChartStyle()
        {
            if (_idToCombo["Chart Style"].SelectedText == "Spline")
            {
                _chart.SetVariableStyle(Melviren.SceneGraph.Components.VariableStyle.Spline);
            }
            else if (_idToCombo["Chart Style"].SelectedText == "Step")
            {
                _chart.SetVariableStyle(Melviren.SceneGraph.Components.VariableStyle.Step);
            }
            else if (_idToCombo["Chart Style"].SelectedText == "Line")
            {
                _chart.SetVariableStyle(Melviren.SceneGraph.Components.VariableStyle.Line);
            }
        }
        /// <summary>
        /// Refills the profile combo and selects the first entry. With no profiles, it calls
        /// PopulateQntyNames directly, so the axis combos are emptied and a replot runs for the
        /// empty selection.
        /// </summary>
        public void PopulateProfileNames()
        {
            List<string> profileList = ICUtility.GetOnlyProfileList();
            _idToCombo["Profiles"].Clear();
            for (int iIndex = 0; iIndex < profileList.Count; iIndex++)
            {
                _idToCombo["Profiles"].AddItem(profileList[iIndex]);
            }
            if (profileList.Count > 0)
            {
                _idToCombo["Profiles"].SelectedIndex = 0;
            }
            else
            {
                PopulateQntyNames();
            }
        }
        /// <summary>
        /// Sets the gate to 2 so that axis events raised by clearing and refilling are ignored.
        /// Both combos get the same quantities, with X on the first and Y on the second, so two or
        /// more quantities start on different entries, and exactly one leaves Y unselected. With
        /// none, AxesChanged replots at once.
        /// </summary>
        void PopulateQntyNames()
        {
            _plotGraphOption = 2;
            _idToCombo["X Axis"].Clear();
            _idToCombo["Y Axis"].Clear();
            List<string> qntyList = ICUtility.GetQntyListFromProfileName(_idToCombo["Profiles"].Text);
            for (int iIndex = 0; iIndex < qntyList.Count; iIndex++)
            {
                _idToCombo["X Axis"].AddItem(qntyList[iIndex]);
                _idToCombo["Y Axis"].AddItem(qntyList[iIndex]);
            }
            if (qntyList.Count > 0)
            {
                _idToCombo["X Axis"].SelectedIndex = 0;
            }
            if (qntyList.Count > 1)
            {
                _idToCombo["Y Axis"].SelectedIndex = 1;
            }
            if (qntyList.Count == 0)
            {
                AxesChanged();
            }

        }
    }
}
