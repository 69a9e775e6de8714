// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Takes a series off the chart that holds it and deletes it.</summary>
    public static class RemoveVariableFromChart
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference variable)
        {
            DataObject series = context.Project.Bind<DataObject>(variable);
            foreach (ChartBase chart in series.Container.GetDataObjectsByType<ChartBase>())
            {
                chart.Variables.Remove(variable);
            }
            series.Container.Remove(series);
        }
    }
}
