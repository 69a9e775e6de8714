// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    public static partial class AddVariableXYToChart
    {
        /// <summary>Adds the curve and hands it back as the command's output (the stand-in runs it at once).</summary>
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference chart, DataReference xVariable, DataReference yVariable,
            string displayName, VariableBase.VariableStyle? styleType = null)
        {
            Output<DataReference> curve = new Output<DataReference>();
            curve.Set(InvokeAndWait(context, chart, xVariable, yVariable, displayName, styleType));
            return curve;
        }
    }
}
