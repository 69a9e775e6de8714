// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Globalization;
using System.Text.RegularExpressions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Sets an input parameter's value from its expression: a number with an optional unit, "2.5 [m]"; other text is kept as text.</summary>
    public static partial class SetParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter, string expression)
        {
            ParameterEntity bound = context.Project.Bind<ParameterEntity>(parameter);
            Match m = Regex.Match(expression ?? string.Empty, @"^\s*([-+0-9.eE]+)\s*(?:\[(.*)\])?\s*$");
            double number;
            bound.Value = m.Success && double.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                ? (object)new Quantity(number, m.Groups[2].Success && m.Groups[2].Value.Length > 0 ? m.Groups[2].Value : null)
                : expression;
            bound.ExpressionType = ExpressionType.Constant;
        }
    }
}
