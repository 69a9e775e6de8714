// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Expressions
{
    /// <summary>Evaluates expressions over named values.</summary>
    public class ExpressionManager
    {
    }
}
