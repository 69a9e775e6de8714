// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Deletes a chart and its series.</summary>
    public static class DeleteChart
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference chart)
        {
            ChartBase owner = context.Project.Bind<ChartBase>(chart);
            foreach (DataReference variable in owner.Variables.ToArray())
            {
                RemoveVariableFromChart.InvokeAndWait(context, variable);
            }
            owner.Container.Remove(owner);
        }
    }
}
