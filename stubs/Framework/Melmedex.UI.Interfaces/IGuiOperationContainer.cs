// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Interfaces
{
    /// <summary>An operation that sets up its menu item (text, visible, enabled) before the menu shows.</summary>
    public partial interface IGuiOperationContainer
    {
        void GuiItemCallBack(GuiInformationContext context);
    }
}
