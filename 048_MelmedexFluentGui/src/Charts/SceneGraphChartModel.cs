/*
 * Shows one convergence chart and its legend inside a lazily built pair of scene-graph viewports:
 * a full-size main viewport with a smaller legend viewport nested in its top-right corner. Charts
 * and legends come from the ConvergenceChartEntity objects of a data container.
 * AttachDefaultSceneChart keeps the chart and legend already shown when those exact objects are
 * still in the container, and otherwise shows the first entity's. AttachSceneChart shows a given
 * entity. ClearChart empties the view only once the container has no chart entities. Every path
 * creates the viewports on demand, so callers need no setup call first.
 */
using System.Collections.Generic;
using System.Linq;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.View;
using Melmedex.Core;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using Melmedex.Utilities;

namespace Melmedex.Fluent.Gui.Charts
{
	public class SceneGraphChartModel
	{
		/// <summary>
		/// Created by InitSceneGraphChartModel; code outside that method reads it through the
		/// Viewport property so it exists before use.
		/// </summary>
		private Viewport viewpport;
		/// <summary>
		/// Nested inside the main viewport and re-attached to it whenever a legend is shown.
		/// </summary>
		private Viewport legendViewPort;
		public Node Chart;
		private NodeFactory nodefactory;
		private Node chartLegend;
		public DataContainerReference Container;

		/// <summary>
		/// Every read runs InitSceneGraphChartModel, which does work only on the first call, so
		/// this property never returns a viewport that was never created.
		/// </summary>
		public Viewport Viewport
		{
			get
			{
				this.InitSceneGraphChartModel();
				return this.viewpport;
			}
		}

		public SceneGraphView View { get; set; }

		/// <summary>
		/// Attach the default scenegraphchart and its legend to the Viewport 
		/// if one hasn't been attached already. If attaching the scenegraphchart, 
		/// also set it as the Chart field of this class
		/// </summary>
		public void AttachDefaultSceneChart(IExecutionContext context, DataObjectContainer container)
		{
			// Charts and legends are both picked from this one entity list, so with nothing shown
			// yet the first entity supplies both.
			var charts = container.GetDataObjectsByType<ConvergenceChartEntity>();
			var existingCharts = charts.Select(chartEntity => chartEntity.SceneGraphChart).ToList();
			this.AttachDefaultChart(context, existingCharts);
			var existingChartLegends = charts.Select(chartEntity => chartEntity.SceneGraphChartLegend).ToList();
			this.AttachDefaultChartLegend(existingChartLegends);
		}

		public void AttachSceneChart(ConvergenceChartEntity chartEntity)
		{
			// A null entity leaves the current chart, legend and viewports untouched.
			if (chartEntity == null)
				return;
			this.AttachChart(chartEntity.SceneGraphChart);
			this.AttachChartLegend(chartEntity.SceneGraphChartLegend);
		}

		public void ClearChart(IExecutionContext context, DataContainerReference containerReference)
		{
			DataObjectContainer container =
				(DataObjectContainer)context.Project.GetContainerObject(containerReference,
																		Addin.containerKey);
			var charts = container.GetDataObjectsByType<ConvergenceChartEntity>();
			// With one or more chart entities left, the current chart stays on screen; only an
			// empty container clears it.
			if (charts.Count != 0)
				return;

			this.ClearChart();
		}

		private void AttachChart(Node chart)
		{
			this.InitSceneGraphChartModel();
			this.Viewport.Clear();
			if (chart != null)
			{
				this.Viewport.Attach(chart);
				this.Chart = chart;
			}
		}

		private void AttachChartLegend(Node chartLegend)
		{
			// Uses the field directly; it exists here because AttachSceneChart calls AttachChart,
			// which runs the initialisation, before this method.
			this.legendViewPort.Clear();
			if (chartLegend != null)
			{
				this.legendViewPort.Attach(chartLegend);
				this.chartLegend = chartLegend;

				// The legend viewport is added back to the main viewport, which AttachChart has
				// just cleared; a null legend leaves it out.
				this.Viewport.Attach(this.legendViewPort);
			}

		}

		private void ClearChart()
		{
			this.InitSceneGraphChartModel();
			this.Viewport.Clear();
			this.Chart = null;
			this.chartLegend = null;
		}

		private void AttachDefaultChart(IExecutionContext context, IEnumerable<Node> existingCharts)
		{
			this.InitSceneGraphChartModel();

			// The current chart is kept only if the same object (ReferenceEquals, not value
			// equality) is still held by an entity; if it was removed, the first chart in the list
			// takes its place.
			bool attachRandomChart = true;
			if (this.Chart != null)
			{
				foreach (Node chart_local in existingCharts)
				{
					if (ReferenceEquals(chart_local, this.Chart))
					{
						attachRandomChart = false;
						break;
					}
				}
			}

			if (attachRandomChart)
			{
				List<Node> charts = new List<Node>(existingCharts);

				// With an empty list Chart becomes null, but the viewport is not cleared, so
				// whatever was attached stays on screen.
				this.Chart = charts.Count > 0 ? charts[0] : null;
				if (this.Chart != null)
				{
					this.Viewport.Clear();
					this.Viewport.Attach(this.Chart);
				}
			}
		}

		private void AttachDefaultChartLegend(IEnumerable<Node> existingChartLegends)
		{
			this.InitSceneGraphChartModel();

			bool attachRandomChartLegend = true;
			if (this.chartLegend != null)
			{
				foreach (Node chartLegend_ in existingChartLegends)
				{
					if (ReferenceEquals(chartLegend_, this.chartLegend))
					{
						attachRandomChartLegend = false;
						break;
					}
				}
			}

			if (attachRandomChartLegend)
			{
				List<Node> chartLegends = new List<Node>(existingChartLegends);
				this.chartLegend = chartLegends.Count > 0 ? chartLegends[0] : null;
				// Unlike the chart path, the legend viewport is cleared even when no legend is
				// found.
				this.legendViewPort.Clear();
				if (this.chartLegend != null)
				{
					this.legendViewPort.Attach(this.chartLegend);
					this.viewpport.Attach(this.legendViewPort);
				}
			}
		}

		private void MarkDirty()
		{
			// With no View set this does nothing.
			if (this.View != null)
				this.View.Dirty = true;
		}

		private void InitSceneGraphChartModel()
		{
			// The null factory is the once-only guard: the whole setup runs on first use. If
			// Create returns null for the main viewport, the legend viewport is never created.
			if (this.nodefactory == null)
			{
				this.nodefactory = new NodeFactory();

				this.viewpport = this.nodefactory.Create<Viewport>();
				if (this.viewpport != null)
				{
					this.viewpport.Movable = false;
					this.viewpport.Resizable = false;
					this.viewpport.AllowProjectionChange = false;
					// Both viewports share this background and a fully transparent border (alpha
					// 0).
					this.viewpport.Background = new Color(0.94f, 0.94f, 0.94f, 1);
					this.viewpport.Border = new Color(0, 0, 0, 0);
					this.viewpport.Dimensions = Melviren.SceneGraph.Properties.RelativeViewport.FromFractionsBottomLeft(0, 0, 1, 1);

					this.legendViewPort = this.nodefactory.Create<Viewport>();
					if (this.legendViewPort != null)
					{
						this.legendViewPort.Movable = true;
						this.legendViewPort.Resizable = true;
						this.legendViewPort.AllowProjectionChange = false;
						this.legendViewPort.Background = new Color(0.94f, 0.94f, 0.94f, 1);
						this.legendViewPort.Border = new Color(0, 0, 0, 0);
						// The legend is anchored top right at 0.4 by 0.4 of the parent, and unlike
						// the fixed main viewport the user can move and resize it.
						this.legendViewPort.Dimensions = Melviren.SceneGraph.Properties.RelativeViewport.FromFractionsTopRight(0, 0, 0.4f, 0.4f);
						this.viewpport.Attach(this.legendViewPort);
					}
				}
			}
		}
	}
}
