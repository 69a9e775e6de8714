/*
 * Top-level extensions menu entry. Invoking it does nothing, and it is enabled only while the
 * add-in has a native manager.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.ACT.WorkBench.UI
{
    [GuiOperation("Extensions")]
    [Visibility(AttributeOptions.Graphical | AttributeOptions.EmbeddedUi | AttributeOptions.ImageMode)]
    [Melmedex.UI.Attributes.Menu(Priority = 100)]
    public class ACTMenuOperation : GuiOperation
    {
        public override void Invoke(GuiOperationContext context)
        {

        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            Addin addin = (Addin)context.QueryContext.AddinManager.GetAddin(typeof(Addin).FullName);
            NativeManager manager = addin.Manager;

            // The enabled state depends on the manager alone; nothing else is checked.
            context.Enabled = manager != null;
        }
    }
}
