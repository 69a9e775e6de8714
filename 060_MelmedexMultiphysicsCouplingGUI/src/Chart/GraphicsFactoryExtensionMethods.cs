using System;
using Melviren.SceneGraph.View;
using Melmedex.Core;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

namespace Melmedex.MultiphysicsCoupling.GUI.Chart
{
    /// <summary>
    /// Contains extension methods on <see cref="SceneGraphicsFactory"/> <see cref="Workspace"/> for Charting-Scene view management.
    /// </summary>
    public static class GraphicsFactoryExtensionMethods
    {
        /// <summary>
        /// Gets the Scene graph chart view name.
        /// </summary>
        /// <param name="graphicsFactory">The graphics factory.</param>
        /// <returns>The Scene graph view name used by chart</returns>
        public static string GetChartViewName(this SceneGraphicsFactory graphicsFactory)
        {
            // The chart always draws into the add-in's root scene view, so every helper here finds
            // that one view by this name.
            return Addin.RootSceneViewName;
        }

        /// <summary>
        /// Activates the chart view on the <see cref="Workspace"/> using the <see cref="SceneGraphChartModel"/> provided.
        /// </summary>
        /// <param name="graphicsFactory">The graphics factory.</param>
        /// <param name="workspace">The workspace.</param>
        /// <param name="sceneGraphChartModel">The chart scene graph model.</param>
        public static void ActivateChartView(this SceneGraphicsFactory graphicsFactory, Workspace workspace, SceneGraphChartModel sceneGraphChartModel)
        {
            // The tab starts with the default title until a chart is attached and its display text
            // replaces it.
            var sceneGraphView = workspace.GetView(Addin.RootSceneViewName, true) as SceneGraphView;
            if (null != sceneGraphView)
            {
                sceneGraphView.TabText = Locale.SceneViewTabTextBase() + Locale.SceneViewTabTextDefault();
            }

            // These calls go through the add-in's shared factory, not the instance the method was
            // called on.
            SetChartViewModel(Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory, workspace, sceneGraphChartModel);
            Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory.EnableToolTip(workspace);
        }

        /// <summary>
        /// Deactivates this instance of the chart view provided in the workspace.
        /// </summary>
        public static void DeactivateChartView(this SceneGraphicsFactory graphicsFactory, Melmedex.UI.Workspaces.Workspace workspace)
        {
            Console.WriteLine(graphicsFactory.ToString());
            // The viewport is unbound before the title is reset, so the view stops drawing the
            // chart first.
            ClearChartViewModel(Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory, workspace);

            var sceneGraphView = workspace.GetView(Addin.RootSceneViewName, true) as SceneGraphView;
            if (null != sceneGraphView)
            {
                // With no chart shown the tab returns to the view's own name rather than the chart
                // default text.
                sceneGraphView.TabText = sceneGraphView.Name;
            }
        }

        /// <summary>
        /// Sets the chart view model.
        /// </summary>
        /// <param name="graphicsFactory">The graphics factory.</param>
        /// <param name="workspace">The workspace.</param>
        /// <param name="chartModel">The chart model.</param>
        public static void SetChartViewModel(this SceneGraphicsFactory graphicsFactory, Workspace workspace, SceneGraphChartModel chartModel)
        {
            var viewName = graphicsFactory.GetChartViewName();
            // A missing view, or one that is not a scene graph view, is skipped without error.
            View view = workspace.GetView(viewName, true);
            if (null != view)
            {
                SceneGraphView sceneGraphView = view as SceneGraphView;
                if (null != sceneGraphView)
                {
                    // Binding the model's viewport is what makes the view draw this chart; the
                    // caller marks the view dirty to redraw it.
                    sceneGraphView.Bind = chartModel.Viewport;
                }
            }
        }

        /// <summary>
        /// Clears the view model corresponding to the provided workspace.
        /// </summary>
        /// <param name="graphicsFactory">The graphics factory.</param>
        /// <param name="workspace">The workspace.</param>
        public static void ClearChartViewModel(this SceneGraphicsFactory graphicsFactory, Workspace workspace)
        {
            var viewName = graphicsFactory.GetChartViewName();
            View view = workspace.GetView(viewName, true);
            if (null != view)
            {
                // The view is marked dirty even when it is not a scene graph view.
                view.Dirty = true;

                SceneGraphView sceneGraphView = view as SceneGraphView;
                if (null != sceneGraphView)
                {
                    sceneGraphView.Bind = null;
                }
            }
        }

        /// <summary>
        /// Enables the tool tip.
        /// </summary>
        /// <param name="graphicsFactory">The graphics factory.</param>
        /// <param name="workspace">The workspace.</param>
        public static void EnableToolTip(this SceneGraphicsFactory graphicsFactory, Workspace workspace)
        {
            View view = workspace.GetView(graphicsFactory.GetChartViewName(), true);
            SceneGraphView sceneGraphView = view as SceneGraphView;
            if (null != sceneGraphView)
            {
                // Hovering over the view then asks ChartUtils for the point label and coordinates.
                sceneGraphView.TooltipDelegate = new SceneGraphView.ToolTipDelegate(ChartUtils.ChartVariableToolTip);
            }
        }
    }
}
