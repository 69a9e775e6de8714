/*
 * Charts-view menu entry that hands the reversal of the chart parameters' enabled state to
 * DisableChartParameterOperationsHelper. Invoke and GuiItemCallBack each create a new helper.
 * Invoke passes the context straight to ReverseEnableDisable, while the visibility check first
 * initialises the helper with the view and query context and then reads CanReverseEnableDisable.
 */
#region Using directives

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.GUI;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.Utilities;

#endregion

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// This command reverses the enable/disable status in the input and output chart parameteres
    /// </summary>
    [GuiOperation(@"Reverse Enable/Disable", LocalizationComment = "US14547")]
    [ContextMenuEntry(Priority = 11.04f, IsDefault = false)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection)]
    [ApplicableView("Charts")]
    public class ReverseEnableDisableOperation : GuiOperation
    {
        #region GuiOperation Overrides

        public override void Invoke(GuiOperationContext context)
        {
            var helper = new DisableChartParameterOperationsHelper();
            helper.ReverseEnableDisable(context);
        }


        public override void GuiItemCallBack(GuiInformationContext context)
        {
            var helper = new DisableChartParameterOperationsHelper();
            helper.Initialize(context.View, context.QueryContext);

            // Visibility is assigned both ways here, so the entry hides as soon as the helper
            // reports that no reversal is possible.
            context.Visible = helper.CanReverseEnableDisable;
        }

        #endregion
    }
}
