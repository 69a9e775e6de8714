// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Expressions
{
    /// <summary>An expression with the unit of its result.</summary>
    public class ExpressionResult
    {
        public ExpressionResult(string expression, string resultUnit)
        {
            Expression = expression;
            ResultUnit = resultUnit;
        }

        public string Expression { get; }

        public string ResultUnit { get; }
    }
}
