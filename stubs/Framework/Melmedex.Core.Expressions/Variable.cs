// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Expressions
{
    /// <summary>A variable of an expression manager.</summary>
    public class Variable
    {
        /// <summary>How a variable's value is given: as a value or as an expression over others.</summary>
        public enum enumVariableType
        {
            Input,
            eVarTypeInput = Input,
            Calculated,
            FormulaType,
            FormulaType_Either,
            Custom
        }
    }
}
