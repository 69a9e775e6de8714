/*
 * Builds a single-series line chart inside a viewport node and lets callers append, clear and
 * restyle its points. Create assembles the node tree once and caches the root, so repeated calls
 * return the same node. Every other member works on fields that Create fills, so Create must run
 * first. Points live in two parallel VariableData nodes, one for X and one for Y, and the single
 * series reads both.
 */
using System.Collections.Generic;
using Melviren.SceneGraph;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Properties;
using Melmedex.Utilities;
using Melmedex.ICEngine;

namespace Melmedex.ICEngine.Charts
{
    public class BasicChart
    {
        /// <summary>
        /// Root viewport returned by Create and GetNode; it stays null until Create runs, and
        /// Create uses that null test to build the tree only once.
        /// </summary>
        private Node _root;

        private ChartXY _chart;
        private VariableData _xDataVar;
        private VariableData _yDataVar;
        private VariableXY _variable;
        public BasicChart()
		{
		}
        /// <summary>
        /// Removes the chart from the root viewport; the root and all fields are left in place.
        /// </summary>
        internal void CleanUp()
        {
            _root.Detach(_chart);
        }
        public Node Create()
        {
            if (_root == null)
            {
                var loFactory = new NodeFactory();
                
                // Create the main ufccontrolview region			
                Viewport loGui = loFactory.Create<Viewport>("My Chart");
                
                _chart = loFactory.Create<ChartXY>("Chart");
                _chart.Label = "Profile Chart";
                _chart.Text.Color = Palette.Black;
                _chart.Text.Size = PointSize.Title;

                var lo_xAxis = loFactory.Create<AxisContinuous>("xAxis");
                lo_xAxis.Label = "X";
                var lo_y1Axis = loFactory.Create<AxisContinuous>("y-axis");
                lo_y1Axis.Label = "Y";

                _chart.AxisBottom = lo_xAxis;
                _chart.AxisLeft = lo_y1Axis;

                _variable = loFactory.Create<VariableXY>("variable 1");

                _variable.Style.Line.Color = Palette.Maroon;
                _variable.Style.Line.Width = 2;
                _variable.Style.Line.AntiAlias = true;
                _variable.Style.Style = VariableStyle.Line;

                if (ICUtility.IsLinux)
                {
                    _variable.Pickable = false;
                }
                else
                {
                    _variable.Pickable = false;
                }




                _xDataVar = loFactory.Create<VariableData>("xData");
                _yDataVar = loFactory.Create<VariableData>("yData");

                // Starting with empty arrays means the first AddDataPointsToChart call copies an
                // empty sequence before adding the new values.
                _xDataVar.Data = new double[0];
                _yDataVar.Data = new double[0];

                _variable.XData = _xDataVar;
                _variable.YData = _yDataVar;

                _chart.Variables.Attach(_variable);

                loGui.Attach(_chart);
                _root = loGui;
            }

            return _root;
        }


        /// <summary>
        /// Appends rather than replaces: the stored X and Y arrays are copied into lists and the
        /// new values are added at the end, so 3 stored points plus 2 new ones give 5. The two
        /// inputs are not checked against each other, so unequal counts leave X and Y with
        /// different lengths.
        /// </summary>
        public void AddDataPointsToChart(List<double> xData, List<double> yData)
        {
            List<double> loXData = new List<double>(_xDataVar.Data);
            List<double> loYData = new List<double>(_yDataVar.Data);

            loXData.AddRange(xData);
            loYData.AddRange(yData);

            // Set some data now
            _xDataVar.Data = loXData;
            _yDataVar.Data = loYData;

        }

        /// <summary>
        /// Empties both arrays; the series stays attached, so the chart shows no points.
        /// </summary>
        public void ClearDataPoints()
        {
            // Set some data now
            _xDataVar.Data = new double[0];
            _yDataVar.Data = new double[0];
        }

        /// <summary>
        /// Renames the axes set up in Create; Create must have run, because _chart is null before
        /// it.
        /// </summary>
        public void SetAxisNames(string xAxis, string yAxis)
        {
            _chart.AxisBottom.Label = xAxis;
            _chart.AxisLeft.Label = yAxis;
        }
        public void SetVariableStyle(VariableStyle iStyle)
        {
            _variable.Style.Style = iStyle;
        }
        public Node GetNode()
        {
            return _root;
        }
    }
}
