// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class ContextMenuAttribute
    {
        /// <summary>The submenu the operation shows in ("Assessment Type"); none: the menu itself.</summary>
        public string MenuLocationString { get; set; }
    }
}
