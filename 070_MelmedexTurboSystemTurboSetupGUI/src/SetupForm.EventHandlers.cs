/*
 * Event handlers for the setup form keep three things in step: the speedline and mass-flow editor,
 * the results chart, and the project data model. Most handlers read or write properties on the
 * form's data reference under a container read or write lock. They then redraw through
 * RefreshSpeedlines, which repopulates the widgets, shows, hides and reorders the speedline and
 * mass-flow boxes by their stored values, and refreshes the design-point tooltips. The flags
 * _changeField, _showResults and _enableCheckedChanged stop handlers from acting while the form
 * itself rebinds lists or sets unit buttons. Reading results fills the system list, and its
 * selection decides which fields the X and Y axis lists offer and what ShowResults plots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using System.Linq;
using System.Drawing;

namespace Melmedex.TurboSystem.TurboSetupGUI
{
    
    public partial class SetupForm : baseForm
    {
        #region Select systems for comparison
        /// <summary>
        /// Rebuilds the axis choices whenever the system selection changes. The parameter labels of
        /// each selected system are gathered, passed through GetCommonResults and GetUniqueResults
        /// into _resultsNames, and the first selected system's names fill both axis lists.
        /// </summary>
        private void tffSystemsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Selecting 7 or more systems raises an ArgumentException. The catch block below
                // shows it in the form's error area, so nothing new is plotted.
                if (tffSystemsList.SelectedItems.Count > 6)
                {
                    throw new ArgumentException("A maximum of " + 6 +
                        " Turbo Fluid Flow systems can be plotted at once. Please reselect and try again.");
                }
                else if (tffSystemsList.SelectedItems.Count > 0)
                {
                    Dictionary<DataReference, Dictionary<DataReference, string>> allResults
                        = new Dictionary<DataReference, Dictionary<DataReference, string>>();
                    // SelectedIndices are used as indexes into _tffSystems. This relies on the
                    // list's DataSource having the same order as _tffSystems, as
                    // btnReadResults_Click builds it.
                    foreach (int selectedIndex in tffSystemsList.SelectedIndices)
                    {
                        DataReference sys = _tffSystems[selectedIndex];
                        allResults.Add(sys, ParameterLabels(sys));
                    }

                    var commonResults = GetCommonResults(allResults);
                    _resultsNames = GetUniqueResults(commonResults);

                    List<string> rNames = new List<string>();
                    {
                        // Axis names come from the first selected system's entry in _resultsNames
                        // only; the loop takes its display strings.
                        DataReference firstSystem = _tffSystems[tffSystemsList.SelectedIndices[0]];
                        foreach (var key in _resultsNames[firstSystem].Keys)
                        {
                            rNames.Add(_resultsNames[firstSystem][key]);
                        }
                        // Replacing a DataSource can raise SelectedIndexChanged on the axis lists.
                        // With _changeField false, those handlers skip saving, so the stored
                        // XField and YField are not overwritten by whatever item the binding
                        // selects.
                        _changeField = false;
                        // Each list gets its own copy of rNames. In WinForms, two controls bound
                        // to the same list object share one currency manager and would move their
                        // selection together.
                        xCoordList.DataSource = new List<string>(rNames);
                        yCoordList.DataSource = new List<string>(rNames);
                        _changeField = true;

                        // With _showResults false, the axis handlers save the chosen fields
                        // without plotting. A single ShowResults call follows once both axes are
                        // set.
                        _showResults = false;
                        // Select the x and y fields
                        if (rNames.Contains(_xField))
                        {
                            // The previously chosen field is preferred, then the default. If
                            // neither is in rNames, the list keeps the selection the binding gave
                            // it.
                            xCoordList.SelectedIndex = xCoordList.Items.IndexOf(_xField);
                        }
                        else if (rNames.Contains(_xFieldDefault))
                        {
                            xCoordList.SelectedIndex = xCoordList.Items.IndexOf(_xFieldDefault);
                        }

                        if (rNames.Contains(_yField))
                        {
                            yCoordList.SelectedIndex = yCoordList.Items.IndexOf(_yField);
                        }
                        else if (rNames.Contains(_yFieldDefault))
                        {
                            yCoordList.SelectedIndex = yCoordList.Items.IndexOf(_yFieldDefault);
                        }

                        _showResults = true;

                        ShowResults();
                    }
                }
                else
                {
                    // Nothing selected
                    ClearChart(graphPanel);
                    // The maximized chart panel is cleared as well, so it does not keep a plot of
                    // systems that are no longer selected.
                    ClearChart(graphPanelMax);
                    ClearTable(rtbResultsTable);
                }
            }
            catch (ArgumentException argEx)
            {
                // ArgumentError disables mainBox and shows the message until btnOK_Click
                // re-enables it.
                ArgumentError(argEx, tffSystemsList);
            }
        }
        #endregion

        #region X and Y coordinate events
        /// <summary>
        /// Stores the chosen X field in the project's XField property under a write lock, then
        /// replots. It does nothing while _changeField is false and skips the plot while
        /// _showResults is false.
        /// </summary>
        private void xCoordList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_changeField)
            {
                _xField = xCoordList.SelectedItem.ToString();
                using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
                {
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), "XField", _xField);
                }
                if (_showResults)
                {
                    ShowResults();
                }
            }
        }

        /// <summary>
        /// Same as the X handler, but for the Y axis and the YField property.
        /// </summary>
        private void yCoordList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_changeField)
            {
                _yField = yCoordList.SelectedItem.ToString();
                using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
                {
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), "YField", _yField);
                }
                if (_showResults)
                {
                    ShowResults();
                }
            }
        }
        #endregion

        #region Refresh speedlines functions
        private void RefreshSpeedlines_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handles the text box response typing something in and hitting enter key
            if (e.KeyChar == (char)Keys.Return)
            {
                // Enter causes the speedline layout to be rebuilt from the data model in the
                // current unit system. It also clears the yellow highlight that marks a box shown
                // again after being hidden.
                RefreshSpeedlines(btnSI.Checked);
                TextBox src = sender as TextBox;
                src.BackColor = SystemColors.Window;
                // Marking the key handled stops the Return key from getting the text box's default
                // processing.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving the box triggers the same refresh as Enter, so the layout is updated however the
        /// user finishes editing.
        /// </summary>
        private void RefreshSpeedlines_LostFocus(object sender, EventArgs e)
        {
            // Handles a text box response when clicking on a different control
            RefreshSpeedlines(btnSI.Checked);
            TextBox src = sender as TextBox;
            src.BackColor = SystemColors.Window;
        }

        private void RefreshSpeedlines(bool SIunits)
        {
            // Order matters. PopulateGUI fills the controls first, then the next two calls read
            // the stored speeds, counts and flows to decide which boxes are visible and where they
            // go, and SetDPToolTip runs last.
            PopulateGUI(SIunits);
            ShowSpeedlineBoxes();
            ShowFlowRates();
            SetDPToolTip();
        }

        /// <summary>
        /// Shows a speedline group box only when its NFlows entry is positive, and stacks the shown
        /// boxes top to bottom by descending speed.
        /// </summary>
        private void ShowSpeedlineBoxes()
        {
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                // Speeds and NFlows are parallel lists: index i of each belongs to _speedlines[i].
                // The loop below therefore needs NFlows and _speedlines to be at least as long as
                // Speeds.
                _speeds = (List<int>)_context.Project.GetProperty(_wbOperations.GetDataReference(), "Speeds");
                _nflows = (List<int>)_context.Project.GetProperty(_wbOperations.GetDataReference(), "NFlows");
            }

            // Boxes are placed 100 pixels apart starting at 70. Subtracting the panel's scroll
            // offset keeps them right when the panel is scrolled, because Top is relative to the
            // visible area.
            int speedTop = 70; // initial speedTop position
            Dictionary<int, int> nonZeroFlows = new Dictionary<int, int>();

            for (int i = 0; i < _speeds.Count; i++)
            {
                if (_nflows[i] > 0)
                {
                    // Store nonzero speeds in a dictionary and ...
                    nonZeroFlows.Add(i, _speeds[i]);
                    // ... show the speedline containers
                    _speedlines[i][0].Visible = true;
                }
                else
                {
                    // For zero speeds, hide the speedline containers
                    _speedlines[i][0].Visible = false;
                    // Highlight the speed textbox that will show if that speedline container is made visible again
                    _speedlines[i][1].BackColor = Color.Yellow;
                }
            }

            // Sort the entries in the dictionary by speed value (biggest to smallest)
            var sortedSpeedline = (from pair in nonZeroFlows
                                    orderby pair.Value descending
                                    select pair)
                                    // Convert back to a dictionary with the speedlines
                                    .ToDictionary(pair => pair.Key, pair=> pair.Value);

            // Example with scroll 0: speeds 3000, 5000, 4000 with positive flow counts place
            // speedline 1 at 70, speedline 2 at 170 and speedline 0 at 270. LINQ orderby is
            // stable, so equal speeds keep their index order.
            foreach (var speedline in sortedSpeedline)
            {
                _speedlines[speedline.Key][0].Top = speedTop - speedlinesPanel.VerticalScroll.Value;
                speedTop += 100;
            }
        }

        /// <summary>
        /// For one speedline, shows the mass-flow boxes whose stored flow is positive and lays them
        /// out left to right by ascending flow. The first starts at x=115, and each next one is 60
        /// further right.
        /// </summary>
        private void ShowFlowRates(int speedIndex)
        {
            int flowLeft = 115;
            Dictionary<int, double> nonZeroFlows = new Dictionary<int, double>();

            for (int i = 0; i < _massflows[speedIndex].Count; i++)
            {
                Quantity massflow;
                using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
                {                    
                    // Property names are 1-based while list indexes are 0-based: speedIndex 0 and
                    // i 2 read "Speed1MassFlow3".
                    massflow = (Quantity)_context.Project.GetProperty(
                        _wbOperations.GetDataReference(), "Speed" + (speedIndex + 1).ToString() + "MassFlow"  + (i + 1).ToString());
                }

                // Only the numeric value is compared, in whatever unit it is stored in. A zero or
                // negative flow hides the box. Example: flows 2.0, 0, 1.5 put box 2 at 115 and box
                // 0 at 175, and hide box 1 and turn it yellow.
                if (massflow.Value > 0)
                {
                    // Store nonzero flows in a dictionary and ...
                    nonZeroFlows.Add(i, massflow.Value);
                    // ... show the massflow text boxes
                    _massflows[speedIndex][i].Visible = true;
                }
                else
                {
                    // For zero flows, hide the massflow text boxes
                    _massflows[speedIndex][i].Visible = false;
                    // Highlight the massflow textbox that will show if that massflow container is made visible again
                    _massflows[speedIndex][i].BackColor = Color.Yellow;
                }
            }

            // Sort the entries in the dictionary by mass flow value (smallest to biggest)
            var sortedFlow = (from pair in nonZeroFlows
                                   orderby (pair.Value) ascending
                                   select pair)
                                  // Convert back to a dictionary with the massflows
                                  .ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (var flow in sortedFlow)
            {
                _massflows[speedIndex][flow.Key].Left = flowLeft;
                flowLeft += 60;
            }
        }

        private void ShowFlowRates()
        {
            // Every speedline is processed, including hidden ones, so their mass-flow boxes are
            // also ready if the speedline is shown again.
            for (int i = 0; i < _speedlines.Count; i++)
            {
                ShowFlowRates(i);
            }
        }

        /// <summary>
        /// Returns one visibility flag for each index up to _maxSpeedlines. addSpeedline_Click
        /// compares two snapshots of these flags to find a newly shown speedline.
        /// </summary>
        private List<bool> ActiveSpeedlines()
        {
            // Creates a list that notes which speedlines are plotted (visible)
            List<bool> rValue = new List<bool>();
            for (int i=0; i < _maxSpeedlines; i++)
            {
                if (_speedlines[i][0].Visible)
                {
                    rValue.Add(true);
                }
                else
                {
                    rValue.Add(false);
                }
            }

            return rValue;
        }
        #endregion

        #region Error Message OK events
        // OK event handler for errors on this form only (not affecting any other class/form)
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Undoes FormatError and ArgumentError: re-enables the editing area, hides the OK
            // button and clears the message.
            mainBox.Enabled = true;
            btnOK.Visible = false;
            lblErrorMsg.Text = "";
        }
        #endregion

        #region Automatically update massflows
        /// <summary>
        /// Spreads a speedline's stored flow count across its boxes, evenly between MaxFlow and
        /// MinFlow. It writes each value as SpeedNMassFlowM and writes zero into every box beyond
        /// the count.
        /// </summary>
        private void UpdateMassFlows_Click(object sender, EventArgs e, int speedIndex)
        {
            int nflow;
            Quantity massFlowMin;
            Quantity massFlowMax;

            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                nflow = (int)_context.Project.GetProperty(_wbOperations.GetDataReference(),
                    "NFlow" + (speedIndex + 1).ToString());
                massFlowMin = (Quantity)_context.Project.GetProperty(_wbOperations.GetDataReference(),
                    "MinFlow" + (speedIndex + 1).ToString());
                massFlowMax = (Quantity)_context.Project.GetProperty(_wbOperations.GetDataReference(),
                    "MaxFlow" + (speedIndex + 1).ToString());
            }

            for (int i = 0; i < _massflows[speedIndex].Count; i++)
            {
                // All flows use MinFlow's unit, and MaxFlow is converted into it before
                // interpolation.
                string defaultUnit = massFlowMin.Unit;
                Quantity massflow = new Quantity(0, defaultUnit);
                if (i < nflow)
                {
                    double flowValue;
                    if (nflow == 1)
                    {
                        // A single flow gets the midpoint: min 2 and max 4 give 3.
                        flowValue = 0.5 * (massFlowMin.GetConvertedValue(defaultUnit) + massFlowMax.GetConvertedValue(defaultUnit));
                    }
                    else
                    {
                        // The first box gets the maximum and box nflow-1 gets the minimum. With 3
                        // flows, min 2 and max 4, the boxes get 4, 3 and 2, each rounded to 4
                        // decimals.
                        flowValue = (double)i / (double)(nflow - 1) * massFlowMin.GetConvertedValue(defaultUnit) +
                        (1 - (double)i / (double)(nflow - 1)) * massFlowMax.GetConvertedValue(defaultUnit);
                    }
                    massflow = new Quantity(Math.Round(flowValue, 4), defaultUnit);
                    _massflows[speedIndex][i].BackColor = SystemColors.Window;
                }
                // The write happens for every box, so boxes past nflow are stored as zero and
                // ShowFlowRates hides them. With an nflow of 0, all boxes become zero.
                using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
                {
                    _context.Project.SetProperty(_wbOperations.GetDataReference(),
                        "Speed" + (speedIndex + 1).ToString() + "MassFlow" + (i + 1).ToString(), massflow);
                }
            }
            // The speed box highlight is cleared, then the controls are repopulated and only this
            // speedline's flows are laid out again.
            _speedlines[speedIndex][1].BackColor = SystemColors.Window;
            PopulateGUI(btnSI.Checked);
            ShowFlowRates(speedIndex);
        }
        #endregion

        #region Speedline-related events (add, see-through, delete)          
        /// <summary>
        /// Goes from the clicked menu item to the control the context menu was opened on, then two
        /// GroupBox levels up to the speedline box, whose index selects the range to reset.
        /// </summary>
        private void calcRange_Click(object sender, EventArgs e)
        {
            var src = sender as ToolStripMenuItem;
            var cms = src.GetCurrentParent() as ContextMenuStrip;
            var groupbox = cms.SourceControl as GroupBox;
            var speedlineBox = groupbox.Parent as GroupBox;
            SetRange(SpeedIndex(speedlineBox));
        }

        /// <summary>
        /// Suggests a flow range from the design mass flow and the speedline's Omega percentage.
        /// With center = Omega/100 × MassFlow, max = center + 10% of MassFlow, and min = the larger
        /// of center − 10% of MassFlow and 10% of center.
        /// </summary>
        private void SetRange(int speedIndex)
        {
            Quantity Wdes;
            int Omega;
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                Wdes = (Quantity)_context.Project.GetProperty(_wbOperations.GetDataReference(), "MassFlow");
                Omega = (int)_context.Project.GetProperty(_wbOperations.GetDataReference(), "Omega" + (speedIndex + 1).ToString());
            }

            // Assume 10% margin on the mass flow
            double sigmaP = 0.1 * Wdes.Value;
            // Dividing by 100.0 keeps the integer Omega from truncating. Example: MassFlow 5 and
            // Omega 80 give a center of 4, a max of 4.5 and a min of 3.5. Omega 5 gives a center
            // of 0.25 and a min of 0.025, because 0.25 − 0.5 is negative.
            double sigmaN = Omega / 100.0;
            
            _speedlines[speedIndex][5].Text = string.Format("{0:0.####}", sigmaN * Wdes.Value + sigmaP); // for textMax
            // The text goes into controls 5 and 7 of the speedline, then each widget pushes it
            // into the data model in the current unit system. If GetWidget returns null, only the
            // text changes.
            GetWidget(_speedlines[speedIndex][5])?.PopulateDataModel(btnSI.Checked);
            _speedlines[speedIndex][7].Text = string.Format("{0:0.####}", Math.Max(sigmaN * Wdes.Value - sigmaP, sigmaN * Wdes.Value * 0.1)); // for textMin
            GetWidget(_speedlines[speedIndex][7])?.PopulateDataModel(btnSI.Checked);
        }
        #endregion

        #region Operating Points
        // Speedline tab write operating points
        private void writeDesignPoints_Click(object sender, EventArgs e)
        {
            WriteDesignPts();
        }

        // Performance tab write operating points
        private void btnWriteOperPts_Click(object sender, EventArgs e)
        {
            WriteDesignPts();
        }

        private void WriteDesignPts()
        {
            // Writes the operating points through _wbOperations, then refreshes the tooltips so
            // they show the resulting design point names.
            _wbOperations.WriteOperatingPointsToParameterManager(_context, _wbOperations.GetDataReference().Container);
            SetDPToolTip();
        }

        /// <summary>
        /// Sets the design-point tooltip on dutyBox from BaseDutyPoint. It also sets a tooltip on
        /// each mass-flow box that has an operating point, e.g. "Design Point: DP3" for a point
        /// named 3.
        /// </summary>
        private void SetDPToolTip()
        {
            DataReference baseDutyPoint = null;
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                baseDutyPoint = (DataReference)_context.Project.GetProperty(_wbOperations.GetDataReference(), "BaseDutyPoint");
            }
            if (baseDutyPoint != null)
            {
                toolTip1.SetToolTip(dutyBox, ("Design Point: DP" + baseDutyPoint.Name));
            }

            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                // OperatingPts must hold at least _maxSpeedlines rows, each with at least
                // _maxFlowrates entries, for the indexing below. A null entry leaves that box's
                // tooltip unchanged.
                _operatingPts = (List <List<DataReference>>)
                    _context.Project.GetProperty(_wbOperations.GetDataReference(), "OperatingPts");
            }
            for (int i = 0; i < _maxSpeedlines; i++)
            {
                for (int j = 0; j < _maxFlowrates; j++)
                {
                    if (_operatingPts[i][j] != null)
                    {
                        toolTip1.SetToolTip(_massflows[i][j],
                        "Design Point: DP" + _operatingPts[i][j].Name + "\nvalue > 0");
                    }
                }
            }
        }

        // Speedline tab read operating points
        private void readDesignPoints_Click(object sender, EventArgs e)
        {
            ReadDesignPts();
        }

        // Read operating points
        private void btnReadOperPts_Click(object sender, EventArgs e)
        {
            ReadDesignPts();
        }

        private void ReadDesignPts()
        {
            // Order: read the operating points into the model, rebuild the speedline layout from
            // them, then write the points back through WriteDesignPts, which also resets the
            // tooltips.
            _wbOperations.ReadOperatingPointsFromParameterManager(_context, _wbOperations.GetDataReference().Container);
            RefreshSpeedlines(btnSI.Checked);
            WriteDesignPts();
        }
        #endregion

        #region Read results
        // Also includes the read operating points function above
        private void btnReadResults_Click(object sender, EventArgs e)
        {
            // Operating points are read first, so the speedline data match the results listed
            // below.
            ReadDesignPts();

            // Get list of Turbo Fluid Flow systems
            _tffSystems = _wbOperations.ReadPerformanceMapResults(_context, _wbOperations.GetDataReference().Container);
            // Display names are built in _tffSystems order. Assigning the list as DataSource keeps
            // the indexes that the selection handler uses aligned.
            List<string> rValue = new List<string>();
            foreach (var system in _tffSystems)
            {
                rValue.Add(UniqueSysName(system));
            }
            tffSystemsList.DataSource = rValue;
        }

        /// <summary>
        /// Adds the system's own Name in parentheses when another system has the same DisplayText.
        /// For example, two systems captioned "Stage" named A and B become "Stage (A)" and "Stage
        /// (B)".
        /// </summary>
        private string UniqueSysName(DataReference system)
        {
            // Not all systems may have unique captions, so need to make sure
            string rValue = SysName(system);
            foreach (var sys in _tffSystems)
            {
                if (SysName(sys) == rValue && sys != system)
                {
                    rValue = rValue + " (" + system.Name + ")";
                    break;
                }
            }
            return rValue;
        }

        /// <summary>
        /// Reads DisplayText under a lock on the system's own container, not on the form's data
        /// reference container.
        /// </summary>
        private string SysName(DataReference system)
        {
            string rValue;
            using (_context.ContainerReadLock(system.Container))
            {
                rValue = (string)_context.Project.GetProperty(system, "DisplayText");
            }
            return rValue;
        }
        #endregion

        #region Other events (maximize, save, add/delete speedlines)
        /// <summary>
        /// Shows only the large chart and makes the form resizable. _maxGraph makes the next close
        /// request restore the normal layout instead of closing the form.
        /// </summary>
        private void btnMaximize_Click(object sender, EventArgs e)
        {
            mainBox.Hide();
            errorBox.Hide();
            graphPanelMax.Show();
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            _maxGraph = true;
        }
        
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Hide the GUI
            Visible = false;

            // Clear out previous file name
            saveFileDialog1.Reset();

            // Initialize the SaveFileDialog to specify the CSV file location.
            saveFileDialog1.ShowHelp = false;
            // The dialog's own overwrite prompt is off because the file existence check and Yes/No
            // question below replace it.
            saveFileDialog1.OverwritePrompt = false;
            saveFileDialog1.CreatePrompt = false;
            saveFileDialog1.Title = "Save CSV File";
            saveFileDialog1.InitialDirectory = _context.Project.FileManager.GetUserFilesDirectoryPath();
            saveFileDialog1.FileName = "PerformanceMap.csv";
            saveFileDialog1.Filter = "CSV files (*.csv)|*.csv";
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.AutoUpgradeEnabled = false;
            saveFileDialog1.RestoreDirectory = true;

            // The form stays hidden while the dialog is open and is shown again afterwards,
            // whether the user saved or cancelled.
            DialogResult rValue = saveFileDialog1.ShowDialog();

            // Process save file dialog box results
            if (rValue.Equals(DialogResult.OK))
            {
                if (File.Exists(saveFileDialog1.FileName))
                {
                    DialogResult result = MessageBox.Show("File " + saveFileDialog1.FileName + 
                        " already exists.\nDo you want to replace it?",
                        saveFileDialog1.Title, MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        SaveCSVFile(saveFileDialog1.FileName);
                    }
                    else
                    {
                        MessageBox.Show("File not saved.");
                    }
                }
                else
                {
                    SaveCSVFile(saveFileDialog1.FileName);
                }
            }
            Visible = true;
            // Setting TopMost on and then off brings the re-shown form to the front without
            // leaving it above other windows.
            TopMost = true;
            TopMost = false;
        }

        private void addMassFlow_Click(object sender, EventArgs e)
        {
            GroupBox speedlineBox = SpeedlineBox(sender, e);
            // _speedlines[i][2] is the number of massflows
            TextBox massflow = (TextBox)_speedlines[SpeedIndex(speedlineBox)][2];
            // Control 2 holds the flow count. It is increased by one, pushed into the model, and
            // the layout is rebuilt so the extra box can appear.
            int mf = int.Parse(massflow.Text);
            massflow.Text = (mf + 1).ToString();
            GetWidget(massflow)?.PopulateDataModel(btnSI.Checked);
            RefreshSpeedlines(btnSI.Checked);
        }

        private void deleteMassFlow_Click(object sender, EventArgs e)
        {            
            var src = sender as ToolStripMenuItem;
            var cms = src.GetCurrentParent() as ContextMenuStrip;
            var textbox = cms.SourceControl as TextBox;
            // A zero value is stored for the box the menu was opened on, and ShowFlowRates then
            // hides it because only positive flows are shown.
            textbox.Text = "0";
            GetWidget(textbox)?.PopulateDataModel(btnSI.Checked);
            RefreshSpeedlines(btnSI.Checked);
        }

        private void addSpeedline_Click(object sender, EventArgs e)
        {
            // Speedline visibility is recorded before and after increasing the speed count. The
            // first index that turns visible is taken as the new speedline and gets a default
            // range from SetRange. If none turns visible, no range is set.
            List<bool> active = ActiveSpeedlines();
            TextBox speedline = txtNSpeeds;
            int mf = int.Parse(speedline.Text);
            speedline.Text = (mf + 1).ToString();
            GetWidget(txtNSpeeds)?.PopulateDataModel(btnSI.Checked);
            RefreshSpeedlines(btnSI.Checked);

            List<bool> active2 = ActiveSpeedlines();
            int indexNew = -1;
            // Look for the new speedline
            for (int i = 0; i < _maxSpeedlines; i++)
            {
                if ((!active[i]) && (active2[i]))
                {
                    indexNew = i;
                    break;
                }
            }
            if (indexNew >= 0)
            {
                SetRange(indexNew);
            }
        }

        private void deleteSpeedline_Click(object sender, EventArgs e)
        {
            var speedlineBox = SpeedlineBox(sender, e);
            TextBox speedline = (TextBox)_speedlines[SpeedIndex(speedlineBox)][2];
            // A flow count of zero makes ShowSpeedlineBoxes hide this speedline's group box.
            speedline.Text = "0";
            GetWidget(speedline)?.PopulateDataModel(btnSI.Checked);
            RefreshSpeedlines(btnSI.Checked);
        }

        /// <summary>
        /// Climbs the parents of the control the context menu was opened on until it reaches one of
        /// the speedline group boxes. After more than 20 steps it throws an ApplicationException.
        /// </summary>
        private GroupBox SpeedlineBox(object sender, EventArgs e)
        {
            // Get the speedline group
            List<Control> allSpeedlines = new List<Control>();
            for (int i =0; i < _speedlines.Count; i++)
            {
                allSpeedlines.Add(_speedlines[i][0]);
            }
            var src = sender as ToolStripMenuItem;
            var cms = src.GetCurrentParent() as ContextMenuStrip;
            int nParents = 0;
            Control speedlineBox = cms.SourceControl;
            while (!allSpeedlines.Contains(speedlineBox))
            {
                speedlineBox = speedlineBox.Parent;
                nParents++;
                if (nParents > 20)
                {
                    throw new ApplicationException(
                        "Can't find speedline control box to delete the speedline.");
                }
            }
            return (GroupBox)speedlineBox;
        }

        /// <summary>
        /// Returns the index i for which _speedlines[i][0] is the given box, or -1 if no index up
        /// to _maxSpeedlines matches.
        /// </summary>
        private int SpeedIndex(GroupBox speedlineBox)
        {
            // Get the index of the speedline group
            int rValue = -1;
            for (int i = 0; i < _maxSpeedlines; i++)
            {
                if (_speedlines[i][0] == speedlineBox)
                {
                    rValue = i;
                    break;
                }
            }
            return rValue;
        }

        public override void ClearGUI(bool switchingUnits)
        {
        }

        public override void FormatError(FormatException fEx, Control ctrl)
        {
            // Locks the editing area and shows the message with an OK button, and btnOK_Click
            // undoes both.
            mainBox.Enabled = false;
            lblErrorMsg.Text = fEx.Message.ToString();
            btnOK.Visible = true;
        }

        public override void ArgumentError(ArgumentException argEx, Control ctrl)
        {
            mainBox.Enabled = false;
            lblErrorMsg.Text = argEx.Message.ToString();
            btnOK.Visible = true;
        }
        

        /// <summary>
        /// Each time the form is activated, it reloads its title and unit system from the project
        /// and rebuilds the speedline layout.
        /// </summary>
        private void SetupForm_Activated(object sender, EventArgs e)
        {
            try
            {
                bool useSIunits;
                using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
                {
                    Text = (string)_context.Project.GetProperty(_wbOperations.GetDataReference(), "TurboSetupTitle");
                    useSIunits = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), "SIunits");
                }

                // Ensure .NET events are disabled while resetting values
                _enableCheckedChanged = false;

                // While _enableCheckedChanged is false, setting the unit radio buttons during the
                // refresh does not run btnSI_CheckedChanged, which would write the units back and
                // convert the values again.
                RefreshSpeedlines(useSIunits);
                // Populate GUI happens in here too
            }
            finally
            {
                // The finally block turns the handler back on even if a property read or the
                // refresh throws.
                _enableCheckedChanged = true;
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // While the chart is maximized, a close request is cancelled and the normal 1200×900
            // fixed layout is restored instead. A second close request then closes the form.
            if (_maxGraph)
            {
                e.Cancel = true;
                mainBox.Show();
                errorBox.Show();
                graphPanelMax.Hide();
                Width = 1200;
                Height = 900;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                WindowState = FormWindowState.Normal;
                MaximizeBox = false;
                _maxGraph = false;
            }
            else
            {
                base.OnClosing(e);
            }
        }
        #endregion

        private void btnSI_CheckedChanged(object sender, EventArgs e)
        {
            if (_enableCheckedChanged)
            {
                using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
                {
                    // Both unit flags are stored from their radio buttons, then SwitchUnits and
                    // PopulateDataModel are called with the new choice.
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), "SIunits", btnSI.Checked);
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), "ImperialUnits", btnImperial.Checked);
                }

                SwitchUnits(btnSI.Checked);
                PopulateDataModel(btnSI.Checked);
            }
        }

        private void includeOutOfDate_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is stored in the project before ShowResults runs, so the replot uses the
            // new setting.
            using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
            {
                _context.Project.SetProperty(_wbOperations.GetDataReference(), 
                    "IncludeOutOfDate", includeOutOfDate.Checked);
            }
            ShowResults();            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created non-control components and is null if there
            // are none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
