/*
 * Adds a GUI command named "Set ICE Solver" whose Invoke ignores the context and shows a newly
 * created ICESolverDialog with ShowDialog.
 */
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Attributes;
using Melmedex.UI;


namespace Melmedex.ICEngine.GUI
{
    [GuiOperation("Set ICE Solver")]
    public class SetICESolverGuiOperation : GuiOperation
    {
        public override void Invoke(GuiOperationContext context)
        {

            ICESolverDialog ciceSettingDialog = new ICESolverDialog();
            ciceSettingDialog.ShowDialog();

        }
    }
}
