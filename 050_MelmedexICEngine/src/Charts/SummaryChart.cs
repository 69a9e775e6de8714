/*
 * Builds a summary chart of piston and named profile curves against angle, with a legend above it,
 * under one root viewport. Create builds the node tree once: the chart fills the lower three
 * quarters, the legend fills the upper quarter, and it sets up bottom, left and right axes with
 * starting ranges. AddValvenProfile creates and styles named profiles and keeps them, with their
 * legend entries, in two dictionaries. They show only after AttachValvenProfile puts them on the
 * chart and legend. ResetRange fits the axes through GetMaxYValue and GetMaxXValue, and Create
 * must run before any of these.
 */
using System;
using System.Collections.Generic;
using Melviren.SceneGraph;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Properties;
using Melmedex.Utilities;
using Melmedex.ICEngine;

namespace Melmedex.ICEngine.Charts
{
    public class SummaryChart
    {
        /// <summary>
        /// Root viewport holding the chart and legend viewports; it stays null until Create runs,
        /// and Create uses that null test to build only once.
        /// </summary>
        private Node _root;
        private Viewport _viewChart;
        private Viewport _viewLegend;
        private ChartXY _chart;
        private VariableData _xDataVar;
        private VariableData _yDataVar;
        private VariableXY _variablePistinMotion;
        private VariableXY _variableInjection;
        private VariableXY _variableSpark;
        /// <summary>
        /// Series keyed by profile name, filled on first use by AddValvenProfile; _legendEntries
        /// holds the matching legend entry under the same key, and Create creates both
        /// dictionaries.
        /// </summary>
        private Dictionary<string, VariableXY> _valveProfiles;
        private Dictionary<string, ChartLegendEntry> _legendEntries;
        private AxisContinuous _xAxis;
        private AxisContinuous _yAxis;
        /// <summary>
        /// Right-hand axis used by the TIMESTEP column series; its range is fixed at 0 to 0.3 both
        /// in Create and in ResetRange.
        /// </summary>
        private AxisContinuous _yAxis2;
        private Legend _legend;
        public SummaryChart()
		{
		}
        /// <summary>
        /// Detaches the chart and legend from their viewports, then detaches the viewports from the
        /// root; stored series and dictionaries are kept.
        /// </summary>
        internal void CleanUp()
        {
            _viewChart.Detach(_chart);
            _viewLegend.Detach(_legend);
            _root.Detach(_viewChart);
            _root.Detach(_viewLegend);
        }
        public Node Create()
        {
            if (_root == null)
            {
                var loFactory = new NodeFactory();
                
                // Create the main ufccontrolview region			
                Viewport loGui = loFactory.Create<Viewport>("My Chart");

                // Relative dimensions anchor this view at the bottom-left, with full width and
                // 0.75 of the height.
                Viewport lChartView = loFactory.Create<Viewport>("My Chart");
                lChartView.Dimensions = new RelativeViewport(
                    new XInfo { X = 0f, DefinedAs = SizeDefinition.Relative, DefinedFrom = VerticalEdge.Left, AlignmentPoint = 0f },
                    new YInfo { Y = 0f, DefinedAs = SizeDefinition.Relative, DefinedFrom = HorizontalEdge.Bottom, AlignmentPoint = 0f },
                    new WidthInfo { Width = 1f, DefinedAs = SizeDefinition.Relative },
                    new HeightInfo { DefinedAs = SizeDefinition.Relative, Height = 0.75f });

                // The legend view starts 0.75 of the height up from the bottom and is 0.25 high,
                // so it sits directly above the chart view and the two together fill the root.
                Viewport lLegendView = loFactory.Create<Viewport>("Legend");
                lLegendView.Dimensions = new RelativeViewport(
                    new XInfo { X = 0f, DefinedAs = SizeDefinition.Relative, DefinedFrom = VerticalEdge.Left, AlignmentPoint = 0f },
                    new YInfo { Y = .75f, DefinedAs = SizeDefinition.Relative, DefinedFrom = HorizontalEdge.Bottom, AlignmentPoint = 0f },
                    new WidthInfo { Width = 1f, DefinedAs = SizeDefinition.Relative },
                    new HeightInfo { DefinedAs = SizeDefinition.Relative, Height = .25f });


                _chart = loFactory.Create<ChartXY>("Chart");
                _chart.Label = "Summary Chart";
                _chart.Text.Color = Palette.Black;
                _chart.Text.Size = PointSize.Title;

                _xAxis = loFactory.Create<AxisContinuous>("xAxis");
                _xAxis.Label = "angle(degree)";
                _yAxis = loFactory.Create<AxisContinuous>("y-axis");
                _yAxis.Label = "lift(meter)";
                _yAxis2 = loFactory.Create<AxisContinuous>("y-axis2");
                _yAxis2.Label = "timestep size";
                Melviren.SceneGraph.Properties.MinMax<double> loYRange = new MinMax<double>(0.0, 0.3);
                Melviren.SceneGraph.Properties.Quantity<MinMax<double>> loy2Range = new Quantity<MinMax<double>>(loYRange, string.Empty);
                _yAxis2.Range = loy2Range;

                // Starting X range of 0 to 750; ResetRange later replaces it with 0 to
                // GetMaxXValue.
                Melviren.SceneGraph.Properties.MinMax<double> loXRange = new MinMax<double>(0.0, 750);
                Melviren.SceneGraph.Properties.Quantity<MinMax<double>> loxRange = new Quantity<MinMax<double>>(loXRange, string.Empty);
                _xAxis.Range = loxRange;

                _chart.AxisBottom = _xAxis;
                _chart.AxisLeft = _yAxis;
                _chart.AxisRight = _yAxis2;
                _yAxis2.Color.Color = Palette.DarkMagenta;
                _yAxis2.Grid.Color = Palette.DarkMagenta;

                _xDataVar = loFactory.Create<VariableData>("xData");
                _yDataVar = loFactory.Create<VariableData>("yData");

                _xDataVar.Data = new double[0];
                _yDataVar.Data = new double[0];

                // Creates the piston, injection and spark series; AddPistonProfile later gives the
                // piston series its data and attaches it.
                InitializeVariables();
              
                lChartView.Attach(_chart);
                _valveProfiles = new Dictionary<string, VariableXY>();
                _legendEntries = new Dictionary<string, ChartLegendEntry>();

                _legend = loFactory.Create<Legend>();

                _legend.Orientation = Melviren.SceneGraph.Components.Orientation.Horizontal;
                _legend.BarSide = Melviren.SceneGraph.Components.BarSide.Left;
                lLegendView.Attach(_legend);


                loGui.Attach(lChartView);
                loGui.Attach(lLegendView);
                _viewChart = lChartView;
                _viewLegend = lLegendView;
                _root = loGui;
            }

            return _root;
        }
        /// <summary>
        /// Creates three new series with fixed styles and does not attach any of them to the chart.
        /// Each call replaces the three fields with new nodes.
        /// </summary>
        public void InitializeVariables()
        {
            var loFactory = new NodeFactory();
            _variablePistinMotion = loFactory.Create<VariableXY>("variable 1");

            _variablePistinMotion.Style.Line.Color = Palette.Maroon;
            _variablePistinMotion.Style.Line.Width = 2;
            _variablePistinMotion.Style.Line.AntiAlias = true;
            _variablePistinMotion.Style.Style = VariableStyle.Line;
            _variablePistinMotion.Pickable = false;


            _variableInjection = loFactory.Create<VariableXY>("variable 1");

           
            _variableInjection.Style.Line.Color = Palette.Azure;
            _variableInjection.Style.Line.Width = 2;
            _variableInjection.Style.Line.AntiAlias = true;
            // Uses the Step style, while the piston and spark series use Line.
            _variableInjection.Style.Style = VariableStyle.Step;
            _variableInjection.Pickable = false;

            _variableSpark = loFactory.Create<VariableXY>("variable 1");
            _variableSpark.Style.Line.Color = Palette.Aqua;
            _variableSpark.Style.Line.Width = 2;
            _variableSpark.Style.Line.AntiAlias = true;
            _variableSpark.Style.Style = VariableStyle.Line;
            _variableSpark.Pickable = false;
        }
        /// <summary>
        /// Replaces the piston series data with the given lists and attaches the series to the
        /// chart; Create must have run so that _chart exists.
        /// </summary>
        public void AddPistonProfile(List<double> xData, List<double> yData)
        {
            AddDataPointsToVariable(ref _variablePistinMotion, xData, yData);
            _chart.Variables.Attach(_variablePistinMotion);
        }
        /// <summary>
        /// Creates and styles a named series on first use, then sets its data on every call,
        /// replacing any earlier data rather than appending to it. The series is not attached to
        /// the chart or legend here; AttachValvenProfile does that.
        /// </summary>
        public void AddValvenProfile(string lProfileName, List<double> xData, List<double> yData)
        {
            var loFactory = new NodeFactory();
            if (!_valveProfiles.ContainsKey(lProfileName))
            {
                _valveProfiles[lProfileName] = loFactory.Create<VariableXY>("variable 1");
                _valveProfiles[lProfileName].Style.Line.Width = 2;
                _valveProfiles[lProfileName].Style.Line.AntiAlias = true;
                // Names are matched exactly, including case. injection and spark become faint area
                // fills on the left axis, TIMESTEP becomes columns on the right axis, and any
                // other name becomes a maroon line on the left axis.
                if (lProfileName == "injection")
                {
                    _valveProfiles[lProfileName].Style.Style = VariableStyle.Area;
                    Color lColor = Palette.DeepSkyBlue;
                    lColor.Alpha = 10;
                    _valveProfiles[lProfileName].Style.Line.Color = lColor;
                    _valveProfiles[lProfileName].Axes = AxisPair.Bottom_Left;

                }
                else if (lProfileName == "spark")
                {
                    _valveProfiles[lProfileName].Style.Style = VariableStyle.Area;
                    Color lColor = Palette.DarkRed;
                    lColor.Alpha = 5;
                    _valveProfiles[lProfileName].Style.Line.Color = lColor;
                    _valveProfiles[lProfileName].Axes = AxisPair.Bottom_Left;
                }
                else if(lProfileName == "TIMESTEP")
                {
                    _valveProfiles[lProfileName].Style.Style = VariableStyle.Column;
                    _valveProfiles[lProfileName].Style.Line.Color = Palette.DarkMagenta;
                    _valveProfiles[lProfileName].Axes = AxisPair.Bottom_Right;
                }
                else
                {
                    _valveProfiles[lProfileName].Style.Style = VariableStyle.Line;
                    _valveProfiles[lProfileName].Style.Line.Color = Palette.Maroon;
                    _valveProfiles[lProfileName].Axes = AxisPair.Bottom_Left;
                }

                // The legend entry is built from the series style, then forced to Area with alpha
                // 150, so even a faint fill such as injection's alpha 10 shows as a clearly
                // visible swatch.
                ChartLegendEntry loEntry = loFactory.Create<ChartLegendEntry>();
                loEntry.Label = lProfileName;

                VariableRenderStyle loStyle;
                loStyle = loFactory.Create<VariableRenderStyle>(_valveProfiles[lProfileName].Style);
                loStyle.Style = VariableStyle.Area;
                Color lEntryColor = _valveProfiles[lProfileName].Style.Line.Color;
                lEntryColor.Alpha = 150;
                loStyle.Line.Color = lEntryColor;
                loEntry.Style = loStyle;

                _legendEntries[lProfileName] = loEntry;

                _valveProfiles[lProfileName].Label = lProfileName;

                _valveProfiles[lProfileName].Pickable = false;
            }
            // AddDataPointsToVariable only sets properties on the object it receives, so the
            // series held in the dictionary gets the data through this local.
            VariableXY loProfile = _valveProfiles[lProfileName];
            AddDataPointsToVariable(ref loProfile, xData, yData);
            
        }

        /// <summary>
        /// Gives the Y maximum used by ResetRange, taken only from the profile stored as
        /// icpistonprofile. The scan starts at 0, so negative values never count. If that profile
        /// is absent, or all its values are at or below 0, it returns 0.06. For example, values
        /// 0.01 and 0.04 return 0.04.
        /// </summary>
        public double GetMaxYValue()
        {
            double lMax = 0;

            if (!_valveProfiles.ContainsKey("icpistonprofile"))
            {
                lMax = 0.06;
                return lMax;
            }

            List<double> lDatValue = new List<double>(_valveProfiles["icpistonprofile"].YData.Data);
            for (int i = 0; i < lDatValue.Count; i++)
            {
                if (lMax < lDatValue[i])
                {
                    lMax = lDatValue[i];
                }
            }

            if (lMax <= 0)
            {
                lMax = 0.06;
                return lMax;
            }

            return lMax;
        }
        /// <summary>
        /// Gives the X maximum over every stored named profile, with a floor of 720: a largest X of
        /// 700 gives 720, and a largest X of 750 gives 750. The piston series is not in the
        /// dictionary, so it does not count.
        /// </summary>
        public double GetMaxXValue()
        {
            double lMax = 0;
            foreach (string lKey in _valveProfiles.Keys)
            {
                List<double> lDatValue = new List<double>(_valveProfiles[lKey].XData.Data);
                for (int i = 0; i < lDatValue.Count; i++)
                {
                    if (lMax < lDatValue[i])
                    {
                        lMax = lDatValue[i];
                    }
                }
            }

            if (lMax <= 720)
            {
                lMax = 720;
                return lMax;
            }
            return lMax;
        }
        /// <summary>
        /// Removes all series from the chart and all entries from the legend; the dictionaries keep
        /// them, so AttachValvenProfile can show them again.
        /// </summary>
        public void ClearAttachedVariable()
        {
            _chart.Variables.Clear();
            _legend.Entries.Clear();
        }
        /// <summary>
        /// Shows a stored profile by attaching its series and its legend entry; a name never passed
        /// to AddValvenProfile makes the dictionary lookup throw KeyNotFoundException.
        /// </summary>
        public void AttachValvenProfile(string AttchVariable)
        {
            _chart.Variables.Attach(_valveProfiles[AttchVariable]);
            _legend.Entries.Attach(_legendEntries[AttchVariable]);
        }
        /// <summary>
        /// Fits the axes to the data. The left axis runs from 0 to 1.05 times GetMaxYValue, so 0.04
        /// gives 0.042 and the 0.06 default gives 0.063. The right axis is reset to 0 to 0.3, and
        /// the bottom axis runs from 0 to GetMaxXValue.
        /// </summary>
        public void ResetRange()
        {
            double lymax = GetMaxYValue();
            double xmax = GetMaxXValue();
            lymax = 1.05 * lymax;
            MinMax<double> loRange = new MinMax<double>(0.0, lymax);
            _yAxis.Range = new Quantity<MinMax<double>>(loRange, string.Empty);
            Melviren.SceneGraph.Properties.MinMax<double> loYRange = new MinMax<double>(0.0, 0.3);
            Melviren.SceneGraph.Properties.Quantity<MinMax<double>> loy2Range = new Quantity<MinMax<double>>(loYRange, string.Empty);
            _yAxis2.Range = loy2Range;

            loRange = new MinMax<double>(0, xmax);
            _xAxis.Range = new Quantity<MinMax<double>>(loRange, string.Empty);
        }
        /// <summary>
        /// Gives the series new X and Y data nodes if it has no X data node, then sets both to new
        /// lists built from the inputs, discarding earlier data. Only XData is tested, so YData is
        /// expected to exist whenever XData does.
        /// </summary>
        public void AddDataPointsToVariable(ref VariableXY lVariable, List<double> xData, List<double> yData)
        {
            var loFactory = new NodeFactory();
            if (lVariable.XData == null)
            {
                lVariable.XData = loFactory.Create<VariableData>("xData");
                lVariable.YData = loFactory.Create<VariableData>("yData");
            }
            List<double> loXData = new List<double>();
            List<double> loYData = new List<double>();
            loXData.AddRange(xData);
            loYData.AddRange(yData);
            lVariable.XData.Data = loXData;
            lVariable.YData.Data = loYData;

        }
        /// <summary>
        /// Resets the two data nodes made in Create to empty arrays; the named profiles and the
        /// piston series keep their data.
        /// </summary>
        public void ClearDataPoints()
        {
            // Set some data now
            _xDataVar.Data = new double[0];
            _yDataVar.Data = new double[0];
        }

        public void SetAxisNames(string xAxis, string yAxis)
        {
            _chart.AxisBottom.Label = xAxis;
            _chart.AxisLeft.Label = yAxis;
        }
        /// <summary>
        /// Changes the drawing style of a stored named profile; its legend entry keeps the Area
        /// swatch. An unknown name throws KeyNotFoundException.
        /// </summary>
        public void SetVariableStyle(string lProfileName,VariableStyle iStyle)
        {
            _valveProfiles[lProfileName].Style.Style = iStyle;
        }
        public Node GetNode()
        {
            return _root;
        }
    }
}
