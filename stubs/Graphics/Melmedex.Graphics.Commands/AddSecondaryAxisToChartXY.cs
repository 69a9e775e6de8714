// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Adds a second continuous axis (top or right) to an XY chart.</summary>
    public static class AddSecondaryAxisToChartXY
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference chart, RenderStyle.Axis direction, string caption, object options = null)
        {
            ChartBase owner = context.Project.Bind<ChartBase>(chart);
            AxisContinuous added = new AxisContinuous("AxisContinuous", owner.Container, direction) { DisplayText = caption };
            return added.GetDataReference();
        }
    }
}
