// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>How the text of a list view's column lines up.</summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
