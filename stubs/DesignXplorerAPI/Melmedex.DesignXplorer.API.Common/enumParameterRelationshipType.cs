// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>How the two sides of a parameter relationship compare.</summary>
    public enum enumParameterRelationshipType
    {
        LessThanOrEqualTo,
        LessThan = LessThanOrEqualTo,
        LeftIsLessThanRightIsLessThan = LessThanOrEqualTo,
        LessThanOutput = LessThanOrEqualTo,
        UpperBound = LessThanOrEqualTo,
        SIMPLIFIED = LessThanOrEqualTo,
        GreaterThanOrEqualTo,
        PRT_GreaterThanOrEqualTo = GreaterThanOrEqualTo,
        GreaterThanOutput = GreaterThanOrEqualTo
    }
}
