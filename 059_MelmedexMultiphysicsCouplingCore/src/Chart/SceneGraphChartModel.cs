/*
 * Builds and manages a small scene graph for showing one chart and one chart legend: a fixed,
 * full-size main viewport holding a movable, resizable legend viewport. The nodes are created
 * lazily on first use through InitSceneGraphChartModel, which every public attach and clear method
 * calls first, and the Viewport property calls as well. The chart and chartLegend fields remember
 * which nodes are currently attached, so repeated attach calls with the same node do nothing.
 * Callers that change what is shown can raise the Dirty event through MarkDirty.
 */
using Melviren.SceneGraph.Properties;
using System;
using System.Collections.Generic;
using Melviren.SceneGraph.Nodes;
using Melmedex.Utilities;
using CoreDataModel = Melmedex.Core.DataModel;

namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    public class SceneGraphChartModel
    {
        /// <summary>
        /// Raised by MarkDirty with no arguments; IsSubscribed searches its invocation list.
        /// </summary>
        public event GraphicModelSetDirtyDelegate Dirty;

        private Viewport viewpport;
        private Viewport legendViewPort;
        private NodeFactory nodefactory;

        /// <summary>
        /// Hold the nodes currently shown; the attach methods compare against them to skip
        /// redundant clearing and reattaching.
        /// </summary>
        private Node chart;
        private Node chartLegend;

        /// <summary>
        /// Returns the viewport node.
        /// </summary>
        public Viewport Viewport
        {
            get
            {
                // Reading the property is enough to create the viewports, so callers need no
                // separate setup call.
                InitSceneGraphChartModel();
                return viewpport;
            }
        }

        private CoreDataModel.ProjectSystem.DataContainerReference container;

        #region Public Methods
        /// <summary>
        /// Set the container of the chart.
        /// </summary>
        /// <param name="container">The container of the chart.</param>
        public void SetContainer(CoreDataModel.ProjectSystem.DataContainerReference container)
        {
            this.container = container;
        }

        /// <summary>
        /// Attach the given chart to the viewport.
        /// </summary>
        /// <param name="chart">The chart to attach.</param>
        public void AttachChart(Node chart)
        {
            InitSceneGraphChartModel();

            // Passing the already attached chart returns before Viewport.Clear, so the legend and
            // chart are not detached and reattached.
            if (this.chart == chart)
            {
               return;
            }

            // Clearing detaches the legend viewport too, so it is put back while a legend is set.
            Viewport.Clear();

            if (chartLegend != null)
            {
                Viewport.Attach(legendViewPort);
            }

            // Passing null leaves the viewport empty and clears the chart field.
            if (chart != null)
            {
                Viewport.Attach(chart);
            }
            this.chart = chart;
        }

        public void AttachChartLegend(Node chartLegend)
        {
            // Like the other attach methods this initialises first, so legendViewPort exists before
            // it is used.
            InitSceneGraphChartModel();

            if (this.chartLegend == chartLegend)
            {
                return;
            }

            // With a null argument the legend viewport is emptied, but the chartLegend field and
            // the legend viewport's place in the main viewport stay as they were.
            legendViewPort.Clear();

            if (chartLegend != null)
            {
                legendViewPort.Attach(chartLegend);
                this.chartLegend = chartLegend;

                // Only the legend viewport is attached here; the main viewport is not cleared, so
                // an attached chart stays in place.
                Viewport.Attach(legendViewPort);
            }
        }

        /// <summary>
        /// Clear the selected chart.
        /// </summary>
        public void ClearChart()
        {
            InitSceneGraphChartModel();
            Viewport.Clear();

            // Resetting both fields means the next AttachChart or AttachChartLegend call is not
            // skipped by their sameness checks.
            chart = null;
            chartLegend = null;
        }

        /// <summary>
        /// Attach the default chart to the viewport.
        /// </summary>
        /// <param name="existingCharts">The list of charts available in the project.</param>
        public void AttachDefaultChart(IEnumerable<Node> existingCharts)
        {
            InitSceneGraphChartModel();

            bool attachNewChart = true;

            // The current chart is kept only if the same instance is in the list; for example with
            // chart B and list [A, B] nothing changes, while with list [A, C] A is attached.
            if (chart != null)
            {
                foreach (Node existingChart in existingCharts)
                {
                    if (Object.ReferenceEquals(existingChart, chart))
                    {
                        attachNewChart = false;
                        break;
                    }
                }
            }

            if (attachNewChart)
            {
                // existingCharts is enumerated a second time here; an empty list gives a null
                // chart, leaving at most the legend viewport attached.
                List<Node> listOfCharts = new List<Node>(existingCharts);
                chart = (listOfCharts.Count > 0 ? listOfCharts[0] : null);

                Viewport.Clear();

                if (chartLegend != null)
                {
                    Viewport.Attach(legendViewPort);
                }

                if (chart != null)
                {
                    Viewport.Attach(chart);
                }
            }
        }

        /// <summary>
        /// Attach the default chart legend to the viewport.
        /// </summary>
        /// <param name="existingChartLegends">The list of chart legends available in the project.</param>
        public void AttachDefaultChartLegend(IEnumerable<Node> existingChartLegends)
        {
            InitSceneGraphChartModel();

            bool attachNewChartLegend = true;

            if (chartLegend != null)
            {
                foreach (Node existingChartLegend in existingChartLegends)
                {
                    if (Object.ReferenceEquals(existingChartLegend, chartLegend))
                    {
                        attachNewChartLegend = false;
                        break;
                    }
                }
            }

            if (attachNewChartLegend)
            {
                List<Node> listOfChartLegends = new List<Node>(existingChartLegends);
                // Same selection rule as for charts: keep the current legend if present by
                // reference, otherwise take the first, or null when the list is empty.
                chartLegend = (listOfChartLegends.Count > 0 ? listOfChartLegends[0] : null);

                legendViewPort.Clear();

                if (chartLegend != null)
                {
                    legendViewPort.Attach(chartLegend);
                    // The main viewport is not cleared first, so the current chart stays attached
                    // beside the legend viewport.
                    Viewport.Attach(legendViewPort);
                }
            }
        }

        /// <summary>
        /// Mark the graphics model dirty.
        /// </summary>
        public void MarkDirty()
        {
            if (Dirty != null)
            {
                Dirty();
            }
        }

        public bool IsSubscribed(GraphicModelSetDirtyDelegate setDirtyDelegate)
        {
            if (Dirty == null)
            {
                return false;
            }

            // Delegate equality compares target and method, so a delegate built from the same
            // instance method matches.
            return Array.Exists<Delegate>(Dirty.GetInvocationList(), setDirtyDelegate.Equals);
        }

        public void ResetLegendViewport()
        {
            // Before initialisation there is no legend viewport and nothing happens; otherwise the
            // border and dimensions set at initialisation are restored, undoing any user move or
            // resize.
            if (legendViewPort != null)
            {
                legendViewPort.Border = new Melmedex.Utilities.Color(0x00, 0x00, 0x00, 0X00);
                legendViewPort.Dimensions = RelativeViewport.FromFractionsTopRight(left: 0f, bottom: 0f, width: 0.4f, height: 1f);
            }
        }
        #endregion

        /// <summary>
        /// Initialize the scene graph chart model.
        /// </summary>
        private void InitSceneGraphChartModel()
        {
            // Initialisation is keyed on nodefactory, so it runs at most once; if Create returns
            // null for a viewport, it is not retried and Viewport stays null.
            if (nodefactory == null)
            {
                nodefactory = new NodeFactory();

                viewpport = nodefactory.Create<Viewport>();

                if (viewpport != null)
                {
                    viewpport.Movable = false;
                    viewpport.Resizable = false;
                    viewpport.AllowProjectionChange = false;
                    viewpport.Background = new Melmedex.Utilities.Color(0xFF, 0xFF, 0xFF);
                    viewpport.Border = new Melmedex.Utilities.Color(0x00, 0x00, 0x00, 0X00);
                    // The main viewport covers the whole area and cannot be moved, resized or
                    // change projection.
                    viewpport.Dimensions = RelativeViewport.FromFractionsBottomLeft(left: 0f, bottom: 0f, width: 1f, height: 1f);

                    legendViewPort = nodefactory.Create<Viewport>();

                    if (legendViewPort != null)
                    {
                        legendViewPort.Movable = true;
                        legendViewPort.Resizable = true;
                        legendViewPort.AllowProjectionChange = false;
                        legendViewPort.Border = new Melmedex.Utilities.Color(0x00, 0x00, 0x00, 0X00);
                        // The legend is a strip 0.4 of the parent width and full height, placed
                        // with FromFractionsTopRight.
                        legendViewPort.Dimensions = RelativeViewport.FromFractionsTopRight(left: 0f, bottom: 0f, width: 0.4f, height: 1f);
                        legendViewPort.SnapToParent = true;

                        // The legend viewport starts out as a child of the main viewport; later
                        // Viewport.Clear calls detach it, which is why the attach methods put it
                        // back.
                        viewpport.Attach(legendViewPort);
                    }
                }
            }
        }
    }
}
