/*
 * Registered as the "Set Values1" GUI operation, it opens a modal settings dialog chosen by solver
 * type: ICEDialogForte when ICUtility.getsolverType matches SolverType.Forte, and BCSettingDialog
 * for any other value. Invoke waits until the chosen dialog closes.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

namespace Melmedex.ICEngine.GUI
{
    [GuiOperation("Set Values1")]
    public class DisplaySolverSettingDialogOperation : GuiOperation
    {
        override public void Invoke(GuiOperationContext context)
        {
            if (ICUtility.getsolverType() == (int)SolverType.Forte)
            {
                ICEDialogForte dlg = new ICEDialogForte(context);

                dlg.ShowDialog();
            }
            else
            {
                BCSettingDialog dlg = new BCSettingDialog(context);

                dlg.ShowDialog();
            }
        }
    }
}
