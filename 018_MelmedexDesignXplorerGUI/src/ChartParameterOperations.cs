/*
 * Declares the two single-parameter disable entries of the Charts view's context menu. Each
 * subclass only sets ParameterIndex in its constructor and leaves the action and the visibility
 * test to DisableChartParameterBaseOperation.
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
    /// GUI Operation that disables the parameter of index 0
    /// </summary>
    [GuiOperation(@"Disable Parameter 0", LocalizationComment = "US14547")]
    [ContextMenuEntry(Priority = 11f, IsDefault = false)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection)]
    [ApplicableView("Charts")]
    public class DisableChartParameterOperation0 : DisableChartParameterBaseOperation
    {
        public DisableChartParameterOperation0()
        {
            // Index 0 ties this entry to the first chart parameter. Its priority, 11, is the
            // lowest value among the chart-parameter entries, whose values step by 0.01 up to
            // 11.04 for Reverse Enable/Disable.
            ParameterIndex = 0;
        }
    }

    /// <summary>
    /// GUI Operation that disables the parameter of index 1
    /// </summary>
    [GuiOperation(@"Disable Parameter 1", LocalizationComment = "US14547")]
    [ContextMenuEntry(Priority = 11.01f, IsDefault = false)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection)]
    [ApplicableView("Charts")]
    public class DisableChartParameterOperation1 : DisableChartParameterBaseOperation
    {
        public DisableChartParameterOperation1()
        {
            // Index 1 ties this entry to the second chart parameter, and priority 11.01 places it
            // next to the index-0 entry.
            ParameterIndex = 1;
        }
    }
}
