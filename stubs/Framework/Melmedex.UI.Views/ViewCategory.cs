// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>The kind of a view a workspace shows, or the group of the View menu it is listed in.</summary>
    public enum ViewCategory
    {
        Control,
        Scene,
        Output,
        None,
        PROPERTY
    }
}
