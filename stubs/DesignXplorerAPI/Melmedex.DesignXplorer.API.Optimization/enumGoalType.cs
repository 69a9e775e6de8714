// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>The objective of an optimization criterion.</summary>
    public enum enumGoalType
    {
        Undefined,
        GT_UNDEFINED_GOAL = Undefined,
        NONE = Undefined,
        Null = Undefined,
        TYPE_NONE = Undefined,
        eGT_Nothing = Undefined,
        eNoObjectiveSet = Undefined,
        DefaultValue = Undefined,
        NotDefined = Undefined,
        Constraint = Undefined,
        Minimize,
        GT_MINIMIZE = Minimize,
        MINIMIZE = Minimize,
        Minimum = Minimize,
        eGT_Minimum = Minimize,
        eObjectiveMinimize = Minimize,
        Maximize,
        GT_MAXIMIZE = Maximize,
        MAXIMIZE = Maximize,
        Maximum = Maximize,
        eGT_Maximum = Maximize,
        eObjectiveMaximize = Maximize,
        SeekTarget,
        GT_SEEK_TARGET_VALUE = SeekTarget,
        SEEK = SeekTarget,
        TargetValue = SeekTarget,
        eGT_Target = SeekTarget,
        eObjectiveSeek = SeekTarget,
        RangeMinimize
    }
}
