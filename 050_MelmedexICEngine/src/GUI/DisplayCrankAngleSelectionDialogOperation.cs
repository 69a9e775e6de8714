/*
 * Registered as the "Set Values" GUI operation. While ICUtility's key grid panel open flag is
 * false, it shows a new crank angle selection dialog that is modeless and kept on top; otherwise
 * it calls ICUtility.FocusCADialog.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

namespace Melmedex.ICEngine.GUI
{
    [GuiOperation("Set Values")]
    public class DisplayCrankAngleSelectionDialogOperation : GuiOperation
    {
        override public void Invoke(GuiOperationContext context)
        {
            if(!ICUtility.getKeyGridPanelOpenFlag())
            {
                CrankAngleSelectionDialog dlg = new CrankAngleSelectionDialog(context);

                dlg.TopMost = true;

                dlg.Show();
            }
            else
            {
                ICUtility.FocusCADialog(null);
            }
        }
    }
}
