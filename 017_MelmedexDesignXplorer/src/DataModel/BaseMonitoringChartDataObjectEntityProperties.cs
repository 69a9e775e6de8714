namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity BaseMonitoringChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BaseMonitoringChartDataObjectEntityProperties
    {
        /// <summary>
        /// X axis.
        /// </summary>
        public const string XAxis = "XAxis";

        /// <summary>
        /// X upper axis.
        /// </summary>
        public const string XUpperAxis = "XUpperAxis";

        /// <summary>
        /// Y left axis.
        /// </summary>
        public const string YLeftAxis = "YLeftAxis";

        /// <summary>
        /// Y right axis.
        /// </summary>
        public const string YRightAxis = "YRightAxis";

        /// <summary>
        /// Data variables.
        /// </summary>
        public const string DataVariables = "DataVariables";

        /// <summary>
        /// Curve variables.
        /// </summary>
        public const string CurveVariables = "CurveVariables";

        /// <summary>
        /// Group curve.
        /// </summary>
        public const string GroupCurve = "GroupCurve";

        /// <summary>
        /// Properties displayed.
        /// </summary>
        public const string PropertiesDisplayed = "PropertiesDisplayed";

        /// <summary>
        /// idx of feasibility curves.
        /// </summary>
        public const string IdxFeasibilityCurves = "IdxFeasibilityCurves";

        /// <summary>
        /// Units.
        /// </summary>
        public const string Units = "Units";

        /// <summary>
        /// Quantities.
        /// </summary>
        public const string Quantities = "Quantities";
    }

    #endregion
}
