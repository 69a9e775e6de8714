using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.Fluent.Gui
{
    /// <summary>
    /// List of all used tree node types.
    /// </summary>
    /// <remarks>
    /// Used by the ParameterManager APIs as well as within the GUI.
    /// </remarks>
    public enum FluentTreeNodeType
    {
        /// <summary>
            /// Type Solution
            /// </summary>
        Solution, 
        /// <summary>
        /// Type chart monitors
        /// </summary>
        ChartMonitors, 
        /// <summary>
        /// Type chart monitor
        /// </summary>
        ChartMonitor, 
        /// <summary>
        /// Design points
        /// </summary>
        DesignPoints,
        /// <summary>
        /// Chart variable
        /// </summary>
        ChartVariable,
        /// <summary>
        /// None
        /// </summary>
        None
    }

    /// <summary>
    /// Represents selection types for a list box selection.
    /// </summary>
    public enum ESelectionType
    {
        /// <summary>Design points</summary>
        eDesignPonts = 1,
        /// <summary>convergence charts</summary>
        eConvergenceCharts,
        /// <summary>chart x axis</summary>
        eChartXAxis,
        /// <summary>chart variable</summary>
        eChartVariable,
        /// <summary>DT Settings Ramping</summary>
        eDTSettingsRamping,
        /// <summary>Line color</summary>
        eLineColor,
        /// <summary>Line width</summary>
        eLineWidth,
        /// <summary>Symbol size</summary>
        eSymbolSize,
        /// <summary>Y axis scale</summary>
        eYAxisScale,
        /// <summary>Y axis title</summary>
        eYAxisTitle,
        /// <summary>X axis scale</summary>
        eXAxisScale,
        /// <summary>X axis title</summary>
        eXAxisTitle,
        /// <summary>X axis range-automatic</summary>
        eXAxisAutomaticRange,
        /// <summary>X axis range-minimum</summary>
        eXAxisRangeMinimum,
        /// <summary>X axis range-maximum</summary>
        eXAxisRangeMaximum,
        /// <summary>Y axis range-automatic</summary>
        eYAxisAutomaticRange,
        /// <summary>Y axis range-minimum</summary>
        eYAxisRangeMinimum,
        /// <summary>Y axis range-maximum</summary>
        eYAxisRangeMaximum,
        /// <summary>X axis quantity name</summary>
        eXAxisQuantityName,
    }
}
