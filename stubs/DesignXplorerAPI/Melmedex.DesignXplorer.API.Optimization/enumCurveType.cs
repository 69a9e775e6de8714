// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>What a convergence curve of an optimizer shows.</summary>
    public enum enumCurveType
    {
        Normal,
        Sample = Normal,
        LowerLimit,
        UpperLimit,
        CONSTANT_TARGET
    }
}
