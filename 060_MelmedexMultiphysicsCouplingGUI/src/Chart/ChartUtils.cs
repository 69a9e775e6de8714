/*
 * Keeps the chart scene view in step with UI selection and data deletion events.
 * RefreshChartsIfRequired resolves a single selected chart, or a chart variable's containing
 * chart, and attaches it to the workspace chart model. It then rebinds the view and sets the tab
 * text from whichever chart the model now holds. ClearChartIfRequired clears the model and resets
 * the tab when a deleted entity is a chart. ChartVariableToolTip builds hover text for plotted
 * variables.
 */
using System;
using System.Globalization;
using Melviren.SceneGraph;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.UI;

namespace Melmedex.MultiphysicsCoupling.GUI.Chart
{
    internal static class ChartUtils
    {
        internal static void RefreshChartsIfRequired(UISelectionEvent selectionEvent)
        {
            DataReference chartReference = null;
            var workspace = selectionEvent.View.Workspace;

            var sceneGraphChartModel = SCDetailModel.GetSCDetailModel(workspace);
            // Only an exactly single selection is resolved; zero or several selected entities
            // leave chartReference null, so the model keeps its current chart and only the tab
            // text is refreshed.
            if (sceneGraphChartModel.EntityReferences.Count == 1)
            {
                var entityReference = sceneGraphChartModel.EntityReferences[0];

                switch (entityReference.Type)
                {
                    case "ConvergenceChart":
                        chartReference = entityReference;
                        break;
                    case "ChartVariable":
                        // The container read lock is held while binding the variable and reading
                        // its containing chart, and is released by the using block.
                        using (Melmedex.Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(entityReference.Container))
                        {
                            var variableEntity = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(entityReference);

                            // If the reference no longer binds to a chart variable, nothing new is
                            // attached.
                            if (variableEntity != null)
                                chartReference = variableEntity.ContainingChart;
                        }
                        break;
                }
            }

            var viewName = Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory.GetChartViewName();
            var view = workspace.GetView(viewName, true);
            var chartModel = Addin.GetChartModel(workspace);

            if (chartReference != null)
            {
                chartModel.AttachChart(chartReference);
                // The model is attached even when the view is missing; only the view rebinding and
                // redraw depend on it.
                if (null != view)
                {
                    Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory.SetChartViewModel(workspace, chartModel.SceneGraphChartModel);
                    view.Dirty = true;
                }
            }

            // update Scene View tab text
            string sceneViewText = string.Empty;
            // This reads the model's chart rather than the selection, so a chart attached by an
            // earlier selection still names the tab.
            var currentChartRef = chartModel.ChartReference;
            if (currentChartRef != null)
            {
                ConvergenceChartEntity chart = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(currentChartRef);
                sceneViewText = chart.DisplayText;
            }
            else
            {
                sceneViewText = Locale.SceneViewTabTextDefault();
            }
            // For example, the tab reads the base text followed by the chart's DisplayText, or by
            // the default text when no chart is attached.
            if (view != null && view is Melviren.SceneGraph.View.SceneGraphView)
                view.TabText = Locale.SceneViewTabTextBase()
                               + sceneViewText;
        }

        internal static void ClearChartIfRequired(Melmedex.Core.IExecutionContext context, StandardDataEvent dataEvent, Melmedex.UI.Workspaces.Workspace workspace)
        {
            // Null events and any event other than EntitiesDeleted are ignored.
            if (null == dataEvent || "EntitiesDeleted" != dataEvent.Name)
            {
                return;
            }

            DataReference chartReference = null;
            var entitySet = dataEvent.GetDataEntities();
            // Only the first deleted chart found is used; its container is passed to ClearChart.
            foreach (var dataReference in entitySet)
            {
                if (dataReference.Type == "ConvergenceChart")
                {
                    chartReference = dataReference;
                    break;
                }
            }

            if (chartReference != null)
            {
                var chartModel = Addin.GetChartModel(workspace);
                chartModel.ClearChart(context, chartReference.Container);

                var viewName = Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory.GetChartViewName();
                var view = workspace.GetView(viewName, true);
                if (null != view)
                {
                    view.TabText = Locale.SceneViewTabTextBase()
                                   + Locale.SceneViewTabTextDefault();
                    view.Dirty = true;
                }
            }
        }

        internal static string ChartVariableToolTip(HitRecord record)
        {
            string retVal = string.Empty;

            try
            {
                // Only VariableXY nodes get a tooltip; other nodes, or a null record, yield an
                // empty string.
                if (record != null && record.Node != null && record.Node is Melviren.SceneGraph.Nodes.VariableXY)
                {
                    retVal = record.Node.Label;

                    if (record.Position.HasValue)
                    {
                        // For a label "Residual" at position (3, 0.5), this gives "Residual { 3,
                        // 0.5 }"; numbers follow the current culture, so some cultures show "0,5".
                        retVal = retVal + " { " + record.Position.Value.X.ToString(CultureInfo.CurrentCulture) + ", " + record.Position.Value.Y.ToString(CultureInfo.CurrentCulture) + " }";
                    }
                }
            }
            catch
            {
                //Do nothing
            }

            // If an exception is thrown after the label is assigned, the label alone is returned.
            return retVal;
        }
    }
}
