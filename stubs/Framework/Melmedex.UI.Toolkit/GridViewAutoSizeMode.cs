// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>How a grid view column sizes itself.</summary>
    public enum GridViewAutoSizeMode
    {
        NotSet,
        None,
        ColumnHeader,
        DisplayedCells,
        Fill,
        Fixed
    }
}
