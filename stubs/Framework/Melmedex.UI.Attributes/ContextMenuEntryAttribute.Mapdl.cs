// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class ContextMenuEntryAttribute
    {
        /// <summary>The submenu the entry goes in.</summary>
        public string MenuLocationString { get; set; }
    }
}
