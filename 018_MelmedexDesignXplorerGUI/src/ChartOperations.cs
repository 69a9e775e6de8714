/*
 * Declares two Charts-view context-menu entries. Each is a thin subclass of
 * DisableAllButChartParameterBaseOperation that only fixes which chart parameter index it acts on,
 * while the base class does the work and builds the menu text. Their priorities, 11.02 and 11.03,
 * fall between the single-parameter disable entries (11 and 11.01) and Reverse Enable/Disable
 * (11.04).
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
    [GuiOperation(@"Disable all Input Parameters but", LocalizationComment = "US14547")]
    [ContextMenuEntry(Priority = 11.02f, IsDefault = false)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection)]
    [ApplicableView("Charts")]
    public class DisableAllButChartParameterOperation0 : DisableAllButChartParameterBaseOperation
    {
        public DisableAllButChartParameterOperation0()
        {
            // Index 0 selects the first chart parameter. The base callback sets the entry visible
            // only when a parameter exists at this index and the helper allows keeping it alone.
            ParameterIndex = 0;
        }
    }

    [GuiOperation(@"Disable all Input Parameters but", LocalizationComment = "US14547")]
    [ContextMenuEntry(Priority = 11.03f, IsDefault = false)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection)]
    [ApplicableView("Charts")]
    public class DisableAllButChartParameterOperation1 : DisableAllButChartParameterBaseOperation
    {
        public DisableAllButChartParameterOperation1()
        {
            // Index 1 selects the second chart parameter, under the same visibility rule as index
            // 0.
            ParameterIndex = 1;
        }
    }
}
