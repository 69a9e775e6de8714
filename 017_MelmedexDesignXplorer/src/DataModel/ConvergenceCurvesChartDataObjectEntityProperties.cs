namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity ConvergenceCurvesChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ConvergenceCurvesChartDataObjectEntityProperties
    {
        /// <summary>
        /// X axis.
        /// </summary>
        public const string XAxis = "XAxis";

        /// <summary>
        /// Y left axis.
        /// </summary>
        public const string YLeftAxis = "YLeftAxis";

        /// <summary>
        /// Data variables.
        /// </summary>
        public const string DataVariables = "DataVariables";

        /// <summary>
        /// Curve variables.
        /// </summary>
        public const string CurveVariables = "CurveVariables";

        /// <summary>
        /// Threshold variables.
        /// </summary>
        public const string ThresholdVariables = "ThresholdVariables";

        /// <summary>
        /// Additional curve variables.
        /// </summary>
        public const string AddCurveVariables = "AddCurveVariables";
    }

    #endregion
}
