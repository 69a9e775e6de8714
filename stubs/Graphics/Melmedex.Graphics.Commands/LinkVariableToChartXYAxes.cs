// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Sets the axes of a chart a curve is drawn against.</summary>
    public static class LinkVariableToChartXYAxes
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference chart, DataReference xAxis, DataReference yAxis, DataReference variable)
        {
            VariableXY curve = context.Project.Bind<VariableXY>(variable);
            curve.XAxis = xAxis;
            curve.YAxis = yAxis;
        }
    }
}
