// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public partial class GuiInformationContext
    {
        /// <summary>The image the operation's menu entry shows.</summary>
        public string Image { get; set; }
    }
}
