// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class ContextMenuEntryAttribute
    {
        /// <summary>The context menu the entry belongs to (a view's own menu, e.g. a table header button's).</summary>
        public string ContextMenuName { get; set; }
    }
}
