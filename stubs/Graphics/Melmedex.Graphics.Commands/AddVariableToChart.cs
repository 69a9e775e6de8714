// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;
using Melmedex.Graphics.Data.Series;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Adds a series of one data variable to a chart.</summary>
    public static class AddVariableToChart
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference chart, DataReference dataVariable,
            string name, VariableBase.VariableStyle? style = null)
        {
            ChartBase owner = context.Project.Bind<ChartBase>(chart);
            Variable series = new Variable("Variable", owner.Container) { Data = dataVariable, DisplayText = name, StyleType = style ?? VariableBase.VariableStyle.Bar };
            DataReference reference = series.GetDataReference();
            owner.Variables.Add(reference);
            return reference;
        }
    }
}
