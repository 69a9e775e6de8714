/*
 * Deletes the chart variables selected in the view and decides whether the Delete entry is
 * offered. Invoke sends one delete command per selected tag, in selection order. GuiItemCallBack
 * first hides and disables the entry. It turns the entry back on only for a non-empty selection in
 * which every tag has a data reference of type ChartVariable.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Keys = Melmedex.UI.Toolkit.Keys;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Fluent.Data;

using Melmedex.Fluent.Gui.Charts;
using Melmedex.Core.DataModel;
using Melmedex.Fluent.Commands;

namespace Melmedex.Fluent.Gui
{
    [GuiOperation("Delete", IsNestableOperation = true, ImageName = "Delete16x16", ShortcutKeys = Keys.Delete)]
    [VisibilityAttribute(AttributeOptions.WatchForWorkspaceChangeEvent)]
    [ContextMenuEntry(Priority = 29.6f)]
    public class DeleteChartVariables : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            UISelection<FluentTagInfo> selectedVariables = context.View.GetSelection<FluentTagInfo>();
            foreach (FluentTagInfo variableTag in selectedVariables.Items)
            {
                // InvokeAndWait is used for each tag, so every deletion is issued in turn rather
                // than queued together.
                Melmedex.Fluent.Commands.DeleteChartVariable.InvokeAndWait(context.CommandContext, variableTag.DataReference);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            //explicitly setting both visible and enabled to false. Full menu is covered and operations can be
            //removed from full menu based on requirement.
            //Addin exports are based on selection and permenant infomation, which does not change via API call.
            context.Visible = context.Enabled = false;

            UISelection<FluentTagInfo> selectionSet = context.View.GetSelection<FluentTagInfo>();

            if (selectionSet != null)
            {
                if (selectionSet.Items != null)
                {
                    bool isChartVariable = true;

                    foreach (FluentTagInfo tagInfo in selectionSet.Items)
                    {
                        // A single tag without a data reference, or of another type, hides the
                        // entry for the whole selection. For example, two ChartVariable tags plus
                        // one ConvergenceChart tag leave it hidden and disabled.
                        if (tagInfo.DataReference == null || tagInfo.DataReference.Type != "ChartVariable")
                        {
                            isChartVariable = false;
                            break;
                        }
                    }

                    // An empty Items list never enters the loop and leaves isChartVariable true,
                    // so the Count test is what keeps the entry hidden for an empty selection.
                    context.Visible = context.Enabled = isChartVariable && selectionSet.Items.Count != 0;
                }
            }
        }
    }
}
