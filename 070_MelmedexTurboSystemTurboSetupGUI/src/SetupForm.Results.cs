/*
 * Loads the stored performance-map results for each fluid flow system and shows them three ways:
 * on two chart panels, in a rich-text table, and in a CSV file. ShowResults clears every output
 * first. Only when saved results exist does it call GetResults, which fills the shared fields
 * (_operatingPts, _results, _baseDutyResults, _speeds, _maxIterParam, _speedlineActive) that
 * PlotChart, PlotTable and SaveCSVFile all read, so GetResults must run before any of them. Each
 * renderer walks the systems in _resultsNames and picks the X and Y parameters from the coordinate
 * combo boxes. A point is kept if its design point is up to date or includeOutOfDate is checked,
 * and it is marked orange when out of date and red when unconverged, with red taking precedence.
 * The remaining handlers repaint panels and toggle which input controls are visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.VistaTF.DataModel;

namespace Melmedex.TurboSystem.TurboSetupGUI
{
	public partial class SetupForm : baseForm
	{
        /// <summary>
        /// Fills the whole paint area of whichever control raises this event with white.
        /// </summary>
        void PaintBorderWhite(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }

        /// <summary>
        /// Fills the main box's paint area with the standard system control colour.
        /// </summary>
        void mainBox_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
        }

        /// <summary>
        /// The panels render whatever data sets, points and axis bounds PlotChart last assigned to
        /// them.
        /// </summary>
        void graphPanel_Paint(object sender, PaintEventArgs e)
        {
            graphPanel.DrawGraph(e);
        }

        void graphPanelMax_Paint(object sender, PaintEventArgs e)
        {
            graphPanelMax.DrawGraph(e);
        }

        /// <summary>
        /// On resize, graphPanelMax is the one panel refreshed, so it repaints at its new size.
        /// </summary>
        void SetupForm_Resize(object sender, EventArgs e)
        {
            graphPanelMax.Refresh();
        }

        /// <summary>
        /// Keeps, for each system, the parameters whose value string appears among the values of
        /// every system's dictionary, including its own. The match is on the value string, not on
        /// the key. Example: A = {p1:"Mass Flow", p2:"Temp"} and B = {q1:"Mass Flow"} gives A =
        /// {p1} and B = {q1}. An empty input yields an empty result.
        /// </summary>
        private Dictionary<DataReference, Dictionary<DataReference, string>> GetCommonResults(Dictionary<DataReference, Dictionary<DataReference, string>> results)
        {
            Dictionary<DataReference, Dictionary<DataReference, string>> commonResults = new Dictionary<DataReference, Dictionary<DataReference, string>>();
            List<DataReference> tffSys = new List<DataReference>(results.Keys);

            foreach (DataReference sys in tffSys)
            {
                // Get all result parameters that do not appear in other systems
                List<DataReference> notCommon = new List<DataReference>();
                // A parameter is marked not common as soon as one system lacks its value, and the
                // break stops it from being added twice.
                foreach (DataReference tffParam in results[sys].Keys)
                {
                    foreach (DataReference otherSys in results.Keys)
                    {
                        if (!results[otherSys].Values.Contains(results[sys][tffParam]))
                        {
                            notCommon.Add(tffParam);
                            break;
                        }
                    }
                }

                // Generate a dictionary of results that appear in other systems
                Dictionary<DataReference, string> uniqueResults = new Dictionary<DataReference, string>();
                // Second pass copies the parameters that survived, keeping their original keys and
                // values.
                foreach (DataReference tffParam in results[sys].Keys)
                {
                    if (!notCommon.Contains(tffParam))
                    {
                        uniqueResults.Add(tffParam, results[sys][tffParam]);
                    }
                }

                commonResults.Add(sys, uniqueResults);
            }

            return commonResults;
        }

        /// <summary>
        /// Drops parameters within a system whose value string repeats one already kept, so the
        /// first key seen in enumeration order wins. Example: {p1:"Pressure", p2:"Pressure",
        /// p3:"Temp"} becomes {p1:"Pressure", p3:"Temp"}. Systems are never merged or removed.
        /// </summary>
        private Dictionary<DataReference, Dictionary<DataReference, string>> GetUniqueResults(Dictionary<DataReference, Dictionary<DataReference, string>> results)
        {
            Dictionary<DataReference, Dictionary<DataReference, string>> uniqueResults = new Dictionary<DataReference,Dictionary<DataReference,string>>();

            foreach(DataReference sys in results.Keys)
            {
                Dictionary<DataReference, string> nonRedundant = new Dictionary<DataReference,string>();

                foreach (DataReference tffParam in results[sys].Keys)
                {
                    if (!nonRedundant.ContainsValue(results[sys][tffParam]))
                    {
                        nonRedundant.Add(tffParam, results[sys][tffParam]);
                    }
                }

                uniqueResults.Add(sys, nonRedundant);
            }

            return uniqueResults;
        }

        /// <summary>
        /// Finds the system's "Results" container, lists its result parameters and maps each one to
        /// its "DisplayText" property. Dictionary.Add throws if the same parameter is listed twice,
        /// and the string cast throws if the property holds a non-string value.
        /// </summary>
        private Dictionary<DataReference, string> ParameterLabels(DataReference tffSys)
        {
            DataContainerReference ResultsOutputContainer =
                _wbOperations.GetContainerForSystemComponent(_context, tffSys, "Results");
            DataReferenceSet ResultsParameters =
                _wbOperations.GetResultsParameters(_context, ResultsOutputContainer);

            Dictionary<DataReference, string> labels = new Dictionary<DataReference, string>();
            foreach (DataReference tffParam in ResultsParameters)
            {
                labels.Add(tffParam, (string)_wbOperations.GetEntityProperty(_context, tffParam, "DisplayText"));
            }

            return labels;
        }

        /// <summary>
        /// The saved result list is used only for its count, to decide whether anything is drawn.
        /// The actual values are re-read by GetResults.
        /// </summary>
        private void ShowResults()
        {
            List<DataReference> savedResults = _wbOperations.ReadPerformanceMapResults(_context,
                _wbOperations.GetDataReference().Container);
            // Clearing happens before the count check, so a component with no saved results shows
            // empty charts and an empty table rather than stale ones.
            ClearChart(graphPanel);
            ClearChart(graphPanelMax);
            ClearTable(rtbResultsTable);

            if (savedResults.Count > 0)
            {
                GetResults();
                PlotChart(graphPanel);
                PlotChart(graphPanelMax);
                PlotTable(rtbResultsTable);
            }
        }

        /// <summary>
        /// Assigns fresh empty collections instead of leaving nulls, because PlotChart later calls
        /// Add and AddRange on DataSets, DataPoints, LegendKey and LegendKey2. Titles are reset,
        /// legend and grid are hidden, and Refresh repaints the panel blank.
        /// </summary>
        private void ClearChart(GraphPanel gp)
        {
            gp.DataSets = new List<List<List<System.Drawing.PointF>>>();
            gp.DataPoints = new List<GraphPoint>();
            gp.LegendKey = new List<string>();
            gp.LegendKey2 = new List<string>();
            gp.Title = "";
            gp.XTitle = "";
            gp.YTitle = "";
            gp.LegendTitle = "";
            gp.ShowLegend = false;
            gp.ShowGrid = false;
            gp.Refresh();
        }

        private void GetResults()
        {
            // The container read lock is held only while the six project properties are read, and
            // the using block releases it even if a cast throws.
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                // Each cast assumes the stored property has exactly this type; a mismatch throws
                // InvalidCastException.
                _operatingPts = (List<List<DataReference>>)_context.Project.GetProperty(
                    _wbOperations.GetDataReference(), "OperatingPts");
                _baseDutyPoint = (DataReference)_context.Project.GetProperty(
                    _wbOperations.GetDataReference(), "BaseDutyPoint");
                _results = (Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>)
                    _context.Project.GetProperty(_wbOperations.GetDataReference(), "Results");
                _baseDutyResults = (Dictionary<DataReference, Dictionary<DataReference, Quantity>>)
                    _context.Project.GetProperty(_wbOperations.GetDataReference(), "BaseDutyResults");
                _speeds = (List<int>)_context.Project.GetProperty(_wbOperations.GetDataReference(), "Speeds");
                _maxIterParam = (DataReference)_context.Project.GetProperty(_wbOperations.GetDataReference(), "MaxIterParam");
            }

            // A speed line counts as active if at least one of its first _maxFlowrates entries in
            // _operatingPts is non-null; for example, [null, pt, null] is active and [null, null,
            // null] is not. _operatingPts needs at least _maxSpeedlines rows of _maxFlowrates
            // entries, or the indexer throws.
            _speedlineActive = new List<bool>();
            for(int speedIndex = 0; speedIndex < _maxSpeedlines; speedIndex++)
            {
                bool isActive = false;
                for(int massIndex = 0; massIndex < _maxFlowrates; massIndex++)
                {
                    if(_operatingPts[speedIndex][massIndex] != null)
                    {
                        isActive = true;
                        break;
                    }
                }

                _speedlineActive.Add(isActive);
            }
        }

        /// <summary>
        /// Builds one group of speed-line curves per system plus a scatter of labelled points, then
        /// sets rounded axis bounds from the overall min and max. It expects ClearChart to have run
        /// so that the collections it appends to exist.
        /// </summary>
        private void PlotChart(GraphPanel gp)
        {
            double x, y, xmin, ymin, xmax, ymax;
            // Mins start at 1e8 and maxes at -1e8, so the first plotted point replaces both. If
            // nothing is plotted, min stays above max, which the axis code below checks for.
            xmax = xmin = ymax = ymin = 1e8;
            xmax = ymax = -1e8;
            // A null Title marks that no system has been processed yet, so the titles and axis
            // labels are taken from the first system only.
            gp.Title = null;
            List<GraphPoint> gps = new List<GraphPoint>();

            // Assemble data sets
            foreach (DataReference tffSys in _resultsNames.Keys)
            {
                Dictionary<int, List<PointF>> data = new Dictionary<int, List<PointF>>();

                Dictionary<string, DataReference> parameters = PlottingParameters(tffSys);

                // Assemble lists of data points included in each curve
                for (int speedIndex = 0; speedIndex < _maxSpeedlines; speedIndex++)
                {
                    // Inactive speed lines produce no curve, no legend entry and no points.
                    if (_speedlineActive[speedIndex])
                    {
                        List<PointF> curve = new List<PointF>();
                        for (int massIndex = 0; massIndex < _maxFlowrates; massIndex++)
                        {
                            // A null operating point is an empty slot in the speed/flow grid and
                            // is skipped.
                            if (_operatingPts[speedIndex][massIndex] != null)
                            {
                                // Point validity
                                bool upToDate = UpToDate(tffSys, parameters["X"], speedIndex, massIndex)
                                    && UpToDate(tffSys, parameters["Y"], speedIndex, massIndex);

                                // Add point to curve
                                if (upToDate || includeOutOfDate.Checked)
                                {
                                    // Reading the value throws KeyNotFoundException if this
                                    // system's results lack the selected parameter at this point.
                                    x = _results[tffSys][speedIndex][massIndex][parameters["X"]].Value;
                                    y = _results[tffSys][speedIndex][massIndex][parameters["Y"]].Value;
                                    PointF pt = new PointF((float)x, (float)y);
                                    curve.Add(pt);

                                    GraphPoint gpt = new GraphPoint(pt, GraphPoint.PointStyles.Circle,
                                        new DataLabel(), Color.White);
                                    // Both checks can apply to one point: the suffixes accumulate
                                    // as ": out of date: unconverged", and because the red
                                    // highlight is set second it overrides orange.
                                    if (!upToDate)
                                    {
                                        gpt.Highlight = Color.DarkOrange;
                                        gpt.Label.Text += ": out of date";
                                        gpt.Label.TextColor = gpt.Highlight;
                                    }
                                    // Convergence is tested on every plotted point, including
                                    // out-of-date ones kept because of includeOutOfDate.
                                    if (!Converged(tffSys, speedIndex, massIndex, parameters["TimeStep"]))
                                    {
                                        gpt.Highlight = Color.Red;
                                        gpt.Label.Text += ": unconverged";
                                        gpt.Label.TextColor = gpt.Highlight;
                                    }
                                    gps.Add(gpt);

                                    xmin = (x < xmin) ? x : xmin;
                                    ymin = (y < ymin) ? y : ymin;
                                    xmax = (x > xmax) ? x : xmax;
                                    ymax = (y > ymax) ? y : ymax;
                                }
                            }
                        }

                        // Orders each curve's points by ascending X, whatever order the flow-rate
                        // slots held them in.
                        curve.Sort((pt1, pt2) => pt1.X.CompareTo(pt2.X));
                        // Curves are keyed by speed value, so two active speed lines with the same
                        // speed make Add throw.
                        data.Add(_speeds[speedIndex], curve);
                    }
                }

                // Order curves by descending speed
                Dictionary<int, List<PointF>> sorted = data.OrderByDescending(pair => pair.Key).
                    ToDictionary(pair => pair.Key, pair => pair.Value);

                // Add curves from current calc system
                gp.DataSets.Add(sorted.Values.ToList());

                // Add curve labels appropriate for speed lines of current calc system
                foreach (int speed in sorted.Keys)
                {
                    // One legend entry per curve, formatted with no decimals, so a speed of 80
                    // shows as "80%". Entries from every system are appended in the same order as
                    // their curves in DataSets.
                    gp.LegendKey.Add(string.Format("{0:0}%", speed));
                }

                // Add group labels appropriate for current calc system
                gp.LegendKey2.Add(UniqueSysName(tffSys));

                // Add base duty point if it exists
                if (_baseDutyPoint != null)
                {
                    // The base duty point uses the same filtering and colouring rules as the map
                    // points, but is drawn as a square and labelled with the system name.
                    bool upToDate = baseUpToDate(tffSys, parameters["X"])
                        && baseUpToDate(tffSys, parameters["Y"]);
                    if (upToDate || includeOutOfDate.Checked)
                    {
                        x = _baseDutyResults[tffSys][parameters["X"]].Value;
                        y = _baseDutyResults[tffSys][parameters["Y"]].Value;
                        PointF pt = new PointF((float)x, (float)y);

                        GraphPoint gpt = new GraphPoint(pt, GraphPoint.PointStyles.Square,
                            new DataLabel("base duty: " + UniqueSysName(tffSys), Color.Black), Color.White);
                        if (!upToDate)
                        {
                            gpt.Highlight = Color.DarkOrange;
                            gpt.Label.Text += ": out of date";
                            gpt.Label.TextColor = gpt.Highlight;
                        }
                        if (!baseConverged(tffSys, parameters["TimeStep"]))
                        {
                            gpt.Highlight = Color.Red;
                            gpt.Label.Text += ": unconverged";
                            gpt.Label.TextColor = gpt.Highlight;
                        }
                        gps.Add(gpt);

                        xmin = (x < xmin) ? x : xmin;
                        ymin = (y < ymin) ? y : ymin;
                        xmax = (x > xmax) ? x : xmax;
                        ymax = (y > ymax) ? y : ymax;
                    }
                }

                // Set title and axis labels
                if (gp.Title == null)
                {
                    // The title reads "Y vs X", and each axis title appends the parameter's unit
                    // in square brackets.
                    gp.Title = _resultsNames[tffSys][parameters["Y"]] + " vs "
                         + _resultsNames[tffSys][parameters["X"]];
                    gp.XTitle = _resultsNames[tffSys][parameters["X"]] + " ["
                        + _wbOperations.GetParameterUnit(_context, parameters["X"]) + "]";
                    gp.YTitle = _resultsNames[tffSys][parameters["Y"]] + " ["
                        + _wbOperations.GetParameterUnit(_context, parameters["Y"]) + "]";
                    gp.LegendTitle = "Speeds";
                    gp.LegendTitle2 = "Fluid Flow Systems";
                }
            }

            // Add data set
            gp.DataPoints.AddRange(gps);

            // Configure axis scaling
            gp.NTicksX = 5;
            gp.NTicksY = 5;

            // No plotted points leaves min greater than max, so the axis falls back to a fixed 0
            // to 1 range.
            if (xmin > xmax)
            {
                gp.XLower = 0.0f;
                gp.XUpper = 1.0f;
            }
            else
            {
                // The bounds snap outward to multiples of a power-of-ten step. Example: xmin 0.12
                // and xmax 0.87 with 4 intervals give a step of 0.1, so XLower = 0.1 * floor(1.2)
                // = 0.1 and XUpper = 0.1 * ceil(8.7) = 0.9.
                double increment = precision(xmin, xmax, gp.NTicksX - 1);
                gp.XLower = (float)(increment * Math.Floor(xmin / increment) );
                gp.XUpper = (float)(increment * Math.Ceiling(xmax / increment));
                // Equal bounds happen when all X values round to one step, such as a single point
                // at x = 5 with step 1. The range is then widened around it: XLower = 5 - 1 *
                // ceil(2) = 3 and XUpper = 3 + 4 = 7.
                if (gp.XUpper == gp.XLower)
                {
                    gp.XLower -= (float)increment * (float)Math.Ceiling(0.5 * (gp.NTicksX - 1));
                    gp.XUpper = gp.XLower + (float)increment * (gp.NTicksX - 1);
                }
            }

            // Same fallback, snapping and widening as the X axis, applied to the Y values.
            if (ymin > ymax)
            {
                gp.YLower = 0.0f;
                gp.YUpper = 1.0f;
            }
            else
            {
                double increment = precision(ymin, ymax, gp.NTicksY - 1);
                gp.YLower = (float)(increment * Math.Floor(ymin / increment));
                gp.YUpper = (float)(increment * Math.Ceiling(ymax / increment));
                if (gp.YUpper == gp.YLower)
                {
                    gp.YLower -= (float)increment * (float)Math.Ceiling(0.5 * (gp.NTicksY - 1));
                    gp.YUpper = gp.YLower + (float)increment * (gp.NTicksY - 1);
                }
            }

            // Show the chart
            gp.ShowLegend = true;
            gp.ShowGrid = true;
            gp.Refresh();
        }

        /// <summary>
        /// Returns the power of ten nearest, on a log scale, to range/intervals. Example: range 250
        /// over 4 intervals gives 62.5, log10 ≈ 1.80, which rounds to 2, so the step is 100. Ranges
        /// under 1e-6 return a step of 1, which avoids taking the log of zero.
        /// </summary>
        private double precision(double min, double max, int intervals)
        {
            if (max - min < 1E-6 * 1.0)
            {
                return 1.0;
            }
            else
            {
                double exponent = Math.Log10((max - min) / intervals);
                // AwayFromZero only changes exponents that land exactly on .5, such as 0.5
                // rounding to 1 rather than to the even 0.
                return Math.Pow(10, Math.Round(exponent, MidpointRounding.AwayFromZero));
            }
        }

        private void ClearTable(RichTextBox rtb)
        {
            rtb.Text = "";
        }

        /// <summary>
        /// Writes one text block per system: column headers, the system name, the base duty row,
        /// then the point rows grouped by descending speed. Rows are black, orange when out of
        /// date, or red when unconverged, with red winning when both apply.
        /// </summary>
        private void PlotTable(RichTextBox rtb)
        {
            double x, y;

            foreach (DataReference tffSys in _resultsNames.Keys)
            {
                Dictionary<int, List<DataLabel>> collection = new Dictionary<int, List<DataLabel>>();

                Dictionary<string, DataReference> parameters = PlottingParameters(tffSys);

                // Assemble lists of data points included in each curve
                for (int speedIndex = 0; speedIndex < _maxSpeedlines; speedIndex++)
                {
                    if (_speedlineActive[speedIndex])
                    {
                        List<DataLabel> curve = new List<DataLabel>();

                        for (int massIndex = 0; massIndex < _maxFlowrates; massIndex++)
                        {
                            if (_operatingPts[speedIndex][massIndex] != null)
                            {
                                // Point validity
                                bool upToDate = UpToDate(tffSys, parameters["X"], speedIndex, massIndex)
                                    && UpToDate(tffSys, parameters["Y"], speedIndex, massIndex);

                                // Add point to curve
                                if (upToDate || includeOutOfDate.Checked)
                                {
                                    x = _results[tffSys][speedIndex][massIndex][parameters["X"]].Value;
                                    y = _results[tffSys][speedIndex][massIndex][parameters["Y"]].Value;
                                    // X and Y are right-aligned in 30-character fields with four
                                    // decimals, for example 1.5 becomes "1.5000". No format
                                    // provider is given, so the current culture's decimal
                                    // separator is used.
                                    string label = String.Format("{0,30:0.0000}{1,30:0.0000}\n", x, y);
                                    Color label_color = Color.Black;
                                    if (!upToDate)
                                    {
                                        label_color = Color.DarkOrange;
                                    }
                                    if (!Converged(tffSys, speedIndex, massIndex, parameters["TimeStep"]))
                                    {
                                        label_color = Color.Red;
                                    }
                                    curve.Add(new DataLabel(label, label_color));
                                }
                            }
                        }

                        collection.Add(_speeds[speedIndex], curve);
                    }
                }

                // Order curves by descending rotational speed and convert to take relevant type
                Dictionary<int, List<DataLabel>> sorted = collection.OrderByDescending(pair => pair.Key).
                    ToDictionary(pair => pair.Key, pair => pair.Value);

                // Add base duty point if it exists
                DataLabel baseresult = new DataLabel();
                // If there is no base duty point, or it is filtered out, baseresult stays the
                // default DataLabel, and its text and colour are still written under "Base Duty:".
                if (_baseDutyPoint != null)
                {
                    bool upToDate = baseUpToDate(tffSys, parameters["X"])
                        && baseUpToDate(tffSys, parameters["Y"]);
                    if (upToDate || includeOutOfDate.Checked)
                    {
                        x = _baseDutyResults[tffSys][parameters["X"]].Value;
                        y = _baseDutyResults[tffSys][parameters["Y"]].Value;
                        string label = String.Format("{0,30:0.0000}{1,30:0.0000}\n", x, y);
                        Color label_color = Color.Black;
                        if (!upToDate)
                        {
                            label_color = Color.DarkOrange;
                        }
                        if (!baseConverged(tffSys, parameters["TimeStep"]))
                        {
                            label_color = Color.Red;
                        }
                        baseresult = new DataLabel(label, label_color);
                    }
                }

                // Create column headers
                string paramX = string.Format("{0} [{1}]", _resultsNames[tffSys][parameters["X"]],
                    _wbOperations.GetParameterUnit(_context, parameters["X"]));
                string paramY = string.Format("{0} [{1}]", _resultsNames[tffSys][parameters["Y"]],
                    _wbOperations.GetParameterUnit(_context, parameters["Y"]));

                // A monospaced font keeps the padded columns aligned. The font is reset for each
                // system before the styled appends.
                rtb.Font = new Font("Courier", 8);
                // Each SelectionFont or SelectionColor assignment is made just before the
                // AppendText whose text should carry that style.
                rtb.SelectionFont = new Font(rtb.Font, FontStyle.Bold);
                rtb.AppendText(string.Format("  {0,-25}  {1,-25}\n", paramX, paramY));
                rtb.SelectionFont = new Font(rtb.Font, FontStyle.Underline);
                rtb.AppendText(string.Format("\n{0}\n", UniqueSysName(tffSys)));

                // List base duty values
                rtb.SelectionFont = new Font(rtb.Font, FontStyle.Italic);
                rtb.AppendText(string.Format("Base Duty:\n"));
                rtb.SelectionFont = new Font(rtb.Font, FontStyle.Regular);
                rtb.SelectionColor = baseresult.TextColor;
                rtb.AppendText(baseresult.Text);

                foreach (int speed in sorted.Keys)
                {
                    rtb.SelectionFont = new Font(rtb.Font, FontStyle.Italic);
                    rtb.AppendText(String.Format("\nRotational Speed: {0} %\n", speed));
                    rtb.SelectionFont = new Font(rtb.Font, FontStyle.Regular);
                    foreach (DataLabel label in sorted[speed])
                    {
                        rtb.SelectionColor = label.TextColor;
                        rtb.AppendText(label.Text);
                    }
                }
                // A blank line separates one system's block from the next.
                rtb.AppendText("\n");
            }
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file. Each system's block holds a name line, a
        /// header line, an optional base duty row, one row per kept point, and a blank line. Rows
        /// follow speed-index order rather than descending speed, and unlike the chart and table
        /// they carry no convergence marking.
        /// </summary>
        private void SaveCSVFile(string filename)
        {
            FileStream myStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter csvWriter = new StreamWriter(myStream);
            try
            {
            // en-US formatting keeps '.' as the decimal separator, so numbers cannot clash with
            // the comma delimiters.
            CultureInfo provider = new CultureInfo("en-US");
            csvWriter.BaseStream.Seek(0, SeekOrigin.Begin);

            foreach (DataReference tffSys in _resultsNames.Keys)
            {
                // Select selected parameters
                DataReference X_axis = _resultsNames[tffSys].Keys.ElementAt(xCoordList.SelectedIndex);
                DataReference Y_axis = _resultsNames[tffSys].Keys.ElementAt(yCoordList.SelectedIndex);
                string RotSpeed = "Rotational Speed [%]";
                string paramX = string.Format("{0} [{1}]", _resultsNames[tffSys][X_axis],
                    _wbOperations.GetParameterUnit(_context, X_axis));
                string paramY = string.Format("{0} [{1}]", _resultsNames[tffSys][Y_axis],
                    _wbOperations.GetParameterUnit(_context, Y_axis));

                // Write column headers
                csvWriter.WriteLine(string.Format("Fluid Flow System, {0}", UniqueSysName(tffSys)));
                csvWriter.WriteLine(String.Format("{0}, {1}, {2}", RotSpeed, paramX, paramY));

                // Write baseline results
                if (_baseDutyPoint != null)
                {
                    bool upToDate = baseUpToDate(tffSys, X_axis)
                        && baseUpToDate(tffSys, Y_axis);
                    if (upToDate || includeOutOfDate.Checked)
                    {
                        // The base duty row carries a fixed speed of 100 and a fourth "Base Duty"
                        // column, for example "100, 1.23, 4.56, Base Duty".
                        csvWriter.WriteLine(String.Format(provider, "100, {0}, {1}, Base Duty",
                            _baseDutyResults[tffSys][X_axis].Value, _baseDutyResults[tffSys][Y_axis].Value));
                    }
                }

                // Gather results for each operating point
                for (int speedIndex = 0; speedIndex < _maxSpeedlines; speedIndex++)
                {
                    if (_speedlineActive[speedIndex])
                    {
                        for (int massIndex = 0; massIndex < _maxFlowrates; massIndex++)
                        {
                            if (_operatingPts[speedIndex][massIndex] != null)
                            {
                                // Point validity
                                bool upToDate = UpToDate(tffSys, X_axis, speedIndex, massIndex)
                                    && UpToDate(tffSys, Y_axis, speedIndex, massIndex);

                                // Write point if valid
                                if (upToDate || includeOutOfDate.Checked)
                                {
                                    // write lines to file
                                    csvWriter.WriteLine(String.Format(provider, "{0}, {1}, {2}", _speeds[speedIndex],
                                        _results[tffSys][speedIndex][massIndex][X_axis].Value,
                                        _results[tffSys][speedIndex][massIndex][Y_axis].Value));
                                }
                            }
                        }
                    }
                }
                csvWriter.WriteLine();
            }

            // Flush writes any buffered text before the finally block closes the writer and then
            // the stream. The finally also runs if writing throws.
            csvWriter.Flush();
            }
            finally
            {
                csvWriter.Close();
                myStream.Close();
            }
        }

        /// <summary>
        /// Each combo box's SelectedIndex indexes the system's _resultsNames keys in enumeration
        /// order, so the combo entries must follow that order. An index of -1 or one past the end
        /// makes ElementAt throw. TimeStep is the first parameter whose display name is exactly
        /// "Current Time Step", or null if there is none.
        /// </summary>
        private Dictionary<string, DataReference> PlottingParameters(DataReference tffSys)
        {
            DataReference X_axis = _resultsNames[tffSys].Keys.ElementAt(xCoordList.SelectedIndex);
            DataReference Y_axis = _resultsNames[tffSys].Keys.ElementAt(yCoordList.SelectedIndex);
            DataReference TimeStep = null;

            foreach (DataReference tffParam in _resultsNames[tffSys].Keys)
            {
                if (_resultsNames[tffSys][tffParam] == "Current Time Step")
                {
                    TimeStep = tffParam;
                    break;
                }
            }

            return new Dictionary<string, DataReference>() { { "X", X_axis }, { "Y", Y_axis }, { "TimeStep", TimeStep } };
        }

        /// <summary>
        /// A point counts as unconverged when its time-step result has reached the
        /// maximum-iteration value set on that operating point; for example, ts 500 against max 500
        /// returns false. A null time-step parameter disables the check and returns true.
        /// </summary>
        private bool Converged(DataReference tffSys, int speedIndex, int massIndex, DataReference tsParam)
        {
            if (tsParam != null)
            {
                double ts = _results[tffSys][speedIndex][massIndex][tsParam].Value;
                // The cast expects the returned object to box a double; any other type throws
                // InvalidCastException.
                double max_iter = (double)_wbOperations.GetParameterValue(_context,
                    _operatingPts[speedIndex][massIndex], _maxIterParam);
                if (ts >= max_iter) { return false; }
            }
            
            return true;
        }

        /// <summary>
        /// Same test as Converged, using the base duty results and the maximum-iteration value read
        /// from the base duty design point.
        /// </summary>
        private bool baseConverged(DataReference tffSys, DataReference tsParam)
        {
            if (tsParam != null)
            {
                double ts = _baseDutyResults[tffSys][tsParam].Value;
                double max_iter =  (double)_wbOperations.GetParameterValue(_context,
                    _baseDutyPoint, _maxIterParam);
                if (ts >= max_iter) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Asks whether the given parameter is up to date on the design point at this slot in the
        /// speed/flow grid.
        /// </summary>
        private bool UpToDate(DataReference tffSys, DataReference parameter, int speedIndex, int massIndex)
        {
            return _wbOperations.IsParameterInDesignPointUpToDate(_context, parameter, _operatingPts[speedIndex][massIndex]);
        }

        /// <summary>
        /// Same up-to-date query, made against the base duty design point.
        /// </summary>
        private bool baseUpToDate(DataReference tffSys, DataReference parameter)
        {
            return _wbOperations.IsParameterInDesignPointUpToDate(_context, parameter, _baseDutyPoint);
        }

        /// <summary>
        /// Gas property option 0 shows the user gamma label and textbox; any other option shows the
        /// real-property and Cp coefficient boxes instead.
        /// </summary>
        private void gasPropsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool showGamma = (gasPropsList.SelectedIndex == 0);
            lblGammaUser.Visible = showGamma;
            txtGammaUser.Visible = showGamma;
            RealPropsBox.Visible = !showGamma;
            CpCoeffsBox.Visible = !showGamma;
        }

        private void materialOptList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Material option 0 shows the material name label and list; any other option shows the
            // user material properties box.
            bool showMaterialList = (materialOptList.SelectedIndex == 0);
            lblMaterialName.Visible = showMaterialList;
            materialList.Visible = showMaterialList;
            userPropertiesBox.Visible = !showMaterialList;
        }

        private void tipConfigList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tip clearance checkbox is shown only for tip configuration option 0.
            chkTipClear.Visible = (tipConfigList.SelectedIndex == 0);
        }
    }
}
