// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>The constraint of an optimization criterion.</summary>
    public enum enumConstraintType
    {
        Undefined,
        CT_UNDEFINED_CONSTRAINT = Undefined,
        NONE = Undefined,
        Null = Undefined,
        TYPE_NONE = Undefined,
        NoConstraint = Undefined,
        Unconstrained = Undefined,
        eCT_Nothing = Undefined,
        DefaultValue = Undefined,
        LessThan,
        CT_UPPER_BOUND = LessThan,
        LESS_THAN = LessThan,
        SmallerThan = LessThan,
        eCT_Upper = LessThan,
        GreaterThan,
        CT_LOWER_BOUND = GreaterThan,
        GREATER_THAN = GreaterThan,
        Greater = GreaterThan,
        Lower = GreaterThan,
        eCT_Lower = GreaterThan,
        EqualTo,
        CT_EQUALITY = EqualTo,
        EQUAL_TO = EqualTo,
        Equal = EqualTo,
        eCT_Equal = EqualTo,
        InsideBounds,
        CT_BOUNDED = InsideBounds,
        INSIDE_RANGE = InsideBounds,
        Between = InsideBounds,
        Interval = InsideBounds,
        eCT_Window = InsideBounds,
        Range = InsideBounds,
        BetweenOrBelow,
        SeekTarget
    }
}
