// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Interfaces;

namespace Melmedex.UI
{
    /// <summary>Base of an operation that sets up its own menu item; by default always shown.</summary>
    public abstract partial class GuiOperation : IGuiOperation, IGuiOperationContainer
    {
        public abstract void Invoke(GuiOperationContext context);

        public virtual void GuiItemCallBack(GuiInformationContext guiInformation) { }
    }
}
