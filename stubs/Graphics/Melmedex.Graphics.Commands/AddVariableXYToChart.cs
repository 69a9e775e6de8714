// Stand-in of the host charting library (see README): the charting commands, written from the EngineeringData chart generators.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Adds a curve of two variables to a chart.</summary>
    public static partial class AddVariableXYToChart
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference chart, DataReference xVariable, DataReference yVariable,
            string displayName, VariableBase.VariableStyle? styleType = null)
        {
            ChartBase owner = context.Project.Bind<ChartBase>(chart);
            VariableXY curve = new VariableXY("Curve", owner.Container) { XVariable = xVariable, YVariable = yVariable, DisplayText = displayName, StyleType = styleType ?? VariableBase.VariableStyle.XY };
            DataReference reference = curve.GetDataReference();
            owner.Variables.Add(reference);
            return reference;
        }
    }
}
