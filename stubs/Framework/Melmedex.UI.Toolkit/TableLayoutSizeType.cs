// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>How a row or column of a table layout is sized.</summary>
    public enum TableLayoutSizeType
    {
        Absolute,
        Percent,
        Fixed,
        AutoSize,
        Relative,
        Fill
    }
}
