// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>The group of the View menu a view is listed in.</summary>
    public enum ViewCategory
    {
        None
    }
}
