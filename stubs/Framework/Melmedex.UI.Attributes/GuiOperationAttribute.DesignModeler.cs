// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class GuiOperationAttribute
    {
        /// <summary>The keys that run the operation.</summary>
        public Melmedex.UI.Toolkit.Keys ShortcutKeys { get; set; }
    }
}
