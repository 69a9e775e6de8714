// Stand-in of the host charting library (see README): the charting commands, written from the EngineeringData chart generators.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Creates an XY chart with its two axes and its legend in the project's graphics container.</summary>
    public static partial class CreateXYChart
    {
        /// <summary>The id of the static container that holds the charts.</summary>
        public const string ContainerID = "Graphics";

        public static DataReference InvokeAndWait(IProtectedContext context, string name, string title, string xAxisLabel, string yAxisLabel, object options = null)
        {
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer(ContainerID), "chart");
            ChartXY chart = new ChartXY(name, container) { Title = title, IsPersistent = true };
            chart.XAxis = new AxisContinuous("XAxis", container, RenderStyle.Axis.X) { DisplayText = xAxisLabel }.GetDataReference();
            chart.YAxis = new AxisContinuous("YAxis", container, RenderStyle.Axis.Y) { DisplayText = yAxisLabel }.GetDataReference();
            chart.Legend = new Legend("Legend", container).GetDataReference();
            return chart.GetDataReference();
        }
    }
}
