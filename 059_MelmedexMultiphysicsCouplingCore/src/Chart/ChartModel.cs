using Melmedex.Core;
using Melviren.SceneGraph.Nodes;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    /// <summary>
    /// Contains the chart elements which are selected in Graphics Tab.
    /// </summary>
    public class ChartModel
    {
        /// <summary>SceneGraphChartModel instance</summary>
        private readonly SceneGraphChartModel sceneGraphChartModel;
        /// <summary>Container reference</summary>
        DataContainerReference container;
        /// <summary>Reference to attached Plot</summary>
        DataReference chartReference;

        /// <summary>
        /// Initializes a new instance of the ChartModel class
        /// </summary>
        public ChartModel()
        {
            // One scene graph chart model is kept for the lifetime of this instance. Dirty
            // handlers attach to it, so it is never replaced.
            this.sceneGraphChartModel = new SceneGraphChartModel();
        }

        /// <summary>Gets the SceneGraphChartModel instance</summary>
        public SceneGraphChartModel SceneGraphChartModel
        {
            get
            {
                return sceneGraphChartModel;
            }
        }

        /// <summary>Gets the attached Plot reference</summary>
        public DataReference ChartReference
        {
            get
            {
                return chartReference;
            }
        }

        /// <summary>
        /// Gets or sets the ContainerReference value whenever project system
        /// changes between Analysis.
        /// </summary>
        public DataContainerReference Container
        {
            get
            {
                return container;
            }
            set
            {
                container = value;
                // The new container is passed on to the scene graph model so it stays in step with
                // this class.
                sceneGraphChartModel.SetContainer(value);
            }
        }

        /// <summary>
        /// Mark graphics model dirty
        /// </summary>
        public void MarkDirty()
        {
            sceneGraphChartModel.MarkDirty();
        }

        /// <summary>
        /// Register GraphicModelSetDirtyDelegate handler
        /// </summary>
        /// <param name="handler">GraphicModelSetDirtyDelegate instance to be registered</param>
        public void RegisterGraphicModelSetDirtyHandler(GraphicModelSetDirtyDelegate handler)
        {
            sceneGraphChartModel.Dirty += handler;
        }

        /// <summary>
        /// Unregister GraphicModelSetDirtyDelegate handler
        /// </summary>
        /// <param name="handler">GraphicModelSetDirtyDelegate instance to be unregistered</param>
        public void UnregisterGraphicModelSetDirtyHandler(GraphicModelSetDirtyDelegate handler)
        {
            sceneGraphChartModel.Dirty -= handler;
        }

        /// <summary>
        /// Attaches convergence chart from SC Tree selection
        /// </summary>
        /// <param name="chartEntityReference">Convergence chart entity reference</param>
        public void AttachChart(DataReference chartEntityReference)
        {
            if (chartEntityReference == null || !chartEntityReference.IsAlive)
            {
                return;
            }

            chartReference = chartEntityReference;
            // This reads the project through the current query context rather than a passed
            // context, so it needs a current context to be available.
            ConvergenceChartEntity ccentity = ((IExecutionContext)CurrentContext.AsQueryContext).Project.TryBind<ConvergenceChartEntity>(chartEntityReference);
            sceneGraphChartModel.AttachChart(ccentity.SceneGraphChart);
            sceneGraphChartModel.AttachChartLegend(ccentity.SceneGraphChartLegend);
        }

        /// <summary>
        /// Clears the view only when the container has no charts. Otherwise the attached chart
        /// stays.
        /// </summary>
        public void ClearChart(IExecutionContext context, DataContainerReference containerReference)
        {            
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(containerReference,
               SCConstants.MagicKey);

            ReadOnlyCollection<ConvergenceChartEntity> chartEntities = container.GetDataObjectsByType<ConvergenceChartEntity>();
            if (chartEntities.Count == 0)
            {
                ClearChart();
            }
        }

        /// <summary>
        /// Clears the graphics
        /// </summary>
        public void ClearChart()
        {
            sceneGraphChartModel.ClearChart();
            // The reference is cleared as well, so AttachDefaultChart will fall back to the first
            // chart.
            chartReference = null;
        }

        /// <summary>
        /// Attach default chart which was being shown when selecting another Analysis
        /// Relying on combination of model state change and event handling doesn't help since
        /// after selecting another Analysis SC Tree goes out of context due to which GetContext
        /// doesn't work and we cannot fetch ConvergenceChartEntity
        /// </summary>
        /// <param name="context">Context under which this method is executed</param>
        /// <param name="containerReference">System reference</param>
        public void AttachDefaultChart(IExecutionContext context, DataContainerReference containerReference)
        {
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(containerReference,
                SCConstants.MagicKey);

            ReadOnlyCollection<ConvergenceChartEntity> chartEntities = container.GetDataObjectsByType<ConvergenceChartEntity>();

            bool useDefaultChart = true;
            if (ChartReference != null)
            {
                foreach (ConvergenceChartEntity chart in chartEntities)
                {
                    // The stored reference is compared by object identity, not by value. An equal
                    // but separate reference instance counts as not found, and the first chart is
                    // chosen.
                    if (object.ReferenceEquals(chart.GetDataReference(), ChartReference))
                    {
                        useDefaultChart = false;
                        break;
                    }
                }
            }

            if (useDefaultChart)
            {
                var list = new List<ConvergenceChartEntity>(chartEntities);
                // An empty container leaves the reference null.
                chartReference = (list.Count > 0) ? list[0].GetDataReference() : null;
            }

            // Every chart and legend node in the container is handed over in container order, not
            // only the selected one. A node may be null if RegenerateCharts has not run yet.
            List<Node> charts = chartEntities.Select(chartEntity => chartEntity.SceneGraphChart).ToList();
            sceneGraphChartModel.AttachDefaultChart(charts);

            List<Node> legends = chartEntities.Select(chartEntity => chartEntity.SceneGraphChartLegend).ToList();
            sceneGraphChartModel.AttachDefaultChartLegend(legends);
        }

        /// <summary>
        /// Subscribes to the project about to replace event
        /// </summary>
        public void SubscribeToEvents()
        {
            FrameworkEvents.Instance.ProjectAboutToReplace += ProjectAboutToReplaceHandler;
        }

        /// <summary>
        /// Unsubscribes from the project about to replace event
        /// </summary>
        public void UnsubscribeFromEvents()
        {
            FrameworkEvents.Instance.ProjectAboutToReplace -= ProjectAboutToReplaceHandler;
        }

        /// <summary>
        /// Check if the component is subscribed or not.
        /// </summary>
        /// <param name="setDirtyDelegate"> Delegate used for subscribing/unsubscribing component for Graphics Model Set Dirty event.</param>
        /// <returns>True if component subscribed else false.</returns>
        public bool IsSubscribed(GraphicModelSetDirtyDelegate setDirtyDelegate)
        {
            return sceneGraphChartModel.IsSubscribed(setDirtyDelegate);
        }

        /// <summary>
        /// Resets the viewport of the legend
        /// </summary>
        public void ResetLegendViewport()
        {
            this.SceneGraphChartModel.ResetLegendViewport();
        }

        /// <summary>
        /// Project about to replace event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void ProjectAboutToReplaceHandler(object sender, FrameworkEventArgs e)
        {
            // The chart is cleared before the project is replaced, so no nodes from the old
            // project stay attached.
            ClearChart();
        }
    }
}
