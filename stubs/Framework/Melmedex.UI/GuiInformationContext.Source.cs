// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public partial class GuiInformationContext
    {
        /// <summary>What the menu was opened on: a table cell's coordinate, a tree node or a toolbox entry.</summary>
        public object Source { get; set; }
    }
}
