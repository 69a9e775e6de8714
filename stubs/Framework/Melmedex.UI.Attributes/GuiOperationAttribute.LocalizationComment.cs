// Stand-in of the host framework (see README): plain working replacement, written from its callers (018).
namespace Melmedex.UI.Attributes
{
    public partial class GuiOperationAttribute
    {
        /// <summary>A note for the translators of the operation's text.</summary>
        public string LocalizationComment { get; set; }
    }
}
