using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melviren.SceneGraph.Nodes;

namespace Melmedex.Fluent.Data
{
    /// <summary>Keeps the scenes of the convergence charts in step with their entities: titles, axis labels and ranges.</summary>
    public class SceneGraphChartGenerator
    {
        private static readonly SceneGraphChartGenerator instance = new SceneGraphChartGenerator();

        public static SceneGraphChartGenerator Instance { get { return instance; } }

        public void UpdateChartTitle(Node chart, string title)
        {
            if (chart == null) return;
            chart.Label = title;
            chart.Touch();
        }

        /// <summary>Names the X axis of a chart (after the quantity it plots against).</summary>
        public void UpdateXLabelForSceneChart(IFullContext context, DataReference chart, string label)
        {
            ConvergenceChartEntity entity = (ConvergenceChartEntity)context.Project.GetDataObject(chart);
            AxisContinuousEntity axis = (AxisContinuousEntity)context.Project.GetDataObject(entity.AxisX);
            axis.Title = label;
            entity.SceneGraphChart.Touch();
        }

        /// <summary>A range property (RangeMinimum, RangeMaximum) of an axis.</summary>
        public object GetAxisPropertyValue(IQueryContext context, DataReference axis, string name)
        {
            return ((AxisContinuousEntity)context.Project.GetDataObject(axis)).GetRangePropertyValue(name);
        }
    }
}
