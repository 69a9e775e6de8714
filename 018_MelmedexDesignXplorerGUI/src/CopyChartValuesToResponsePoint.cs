/*
 * Chart-view context-menu entry that copies chart values to a response point, handing both the
 * availability check and the copy itself to InsertAsOperationsHelper.
 */
namespace Melmedex.DesignXplorer.GUI
{
    using Melmedex.UI.Attributes;

    [VisibilityAttribute(AttributeOptions.InProject | AttributeOptions.NotInRemote | AttributeOptions.Licensed)]
    [ApplicableViewAttribute("Charts")]
    [ContextMenuEntry(Priority = 12.4f, IsDefault = false)]
    [GuiOperationAttribute("Copy Values to Response Point")]
    public class CopyChartValuesToResponsePoint : UI.Interfaces.IGuiOperation, UI.Interfaces.IGuiOperationContainer
    {
        public void Invoke(UI.GuiOperationContext context)
        {
            InsertAsOperationsHelper.CopyValueToResponsePoint(context);
        }

        public void GuiItemCallBack(UI.GuiInformationContext context)
        {
            bool isEnabled;

            // The helper's return value decides visibility and its out value decides enabling, so
            // the entry can be shown but disabled. When the helper returns false, the context is
            // left as it arrived.
            if (InsertAsOperationsHelper.CanCopyValueToResponsePoint(context.QueryContext, context.View, out isEnabled))
            {
                context.Visible = true;
                context.Enabled = isEnabled;
            }
        }
    }
}
