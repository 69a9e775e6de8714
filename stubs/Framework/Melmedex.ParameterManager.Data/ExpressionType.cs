// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ParameterManager.Data
{
    /// <summary>What a parameter's value comes from: a constant, an expression of other parameters, or a spreadsheet cell.</summary>
    public enum ExpressionType
    {
        Constant,
        Expression,
        ExcelReferenced,
        Simple,
        // Other spellings of an expression of other parameters (017).
        Derived = Expression,
        FreeExpression = Expression,
        Customize = Expression
    }
}
