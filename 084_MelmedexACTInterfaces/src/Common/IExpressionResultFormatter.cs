/*
 * Turns an evaluation result value into display text.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    public interface IExpressionResultFormatter
    {
        string Format(object value);
    }
}
