// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Adds a surface of three data variables to a chart.</summary>
    public static partial class AddVariableXYZToChart
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference chart, DataReference xVariable, DataReference yVariable,
            DataReference zVariable, string name, VariableBase.VariableStyle style = VariableBase.VariableStyle.Surface)
        {
            ChartBase owner = context.Project.Bind<ChartBase>(chart);
            VariableXYZ surface = new VariableXYZ("Surface", owner.Container)
            {
                XVariable = xVariable, YVariable = yVariable, ZVariable = zVariable, DisplayText = name, StyleType = style
            };
            DataReference reference = surface.GetDataReference();
            owner.Variables.Add(reference);
            return reference;
        }
    }
}
