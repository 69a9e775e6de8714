// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Expressions
{
    /// <summary>Evaluates an arithmetic expression over named variables; hands on to NCalc.</summary>
    public partial class ExpressionEvaluator
    {
        public object Evaluate(string expression, IDictionary<string, object> variables)
        {
            var e = new NCalc.Expression(expression, NCalc.ExpressionOptions.IgnoreCaseAtBuiltInFunctions);
            foreach (var v in variables) e.Parameters[v.Key] = v.Value;
            return e.Evaluate();
        }
    }
}
