// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>How strictly constraints are held.</summary>
    public enum enumConstraintHandlingType
    {
        Relaxed,
        Strict,
        CHT_DIRECT = Strict,
        HARD = Strict,
        eCH_Strong = Strict,
        EXCLUDE = Strict
    }
}
