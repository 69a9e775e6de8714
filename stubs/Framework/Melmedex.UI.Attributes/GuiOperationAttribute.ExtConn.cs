// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class GuiOperationAttribute
    {
        /// <summary>The text of the menu entry: the operation's name.</summary>
        public string EntryName { get { return Name; } }
    }
}
