namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity CorrelationScatterChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CorrelationScatterChartDataObjectEntityProperties
    {
        /// <summary>
        /// Row index.
        /// </summary>
        public const string RowIndex = "RowIndex";

        /// <summary>
        /// Column index.
        /// </summary>
        public const string ColumnIndex = "ColumnIndex";

        /// <summary>
        /// Axes.
        /// </summary>
        public const string Axes = "Axes";

        /// <summary>
        /// X axis.
        /// </summary>
        public const string XAxis = "XAxis";

        /// <summary>
        /// Y axis.
        /// </summary>
        public const string YAxis = "YAxis";

        /// <summary>
        /// Samples Y values.
        /// </summary>
        public const string Samples_DataVariables = "Samples_DataVariables";

        /// <summary>
        /// Trend line Y values.
        /// </summary>
        public const string TrendLine_DataVariables = "TrendLine_DataVariables";

        /// <summary>
        /// Linear trend line.
        /// </summary>
        public const string LinearTrendLine_Variable = "LinearTrendLine_Variable";

        /// <summary>
        /// Linear regression coefficients.
        /// </summary>
        public const string R2LinearTrendLine = "R2LinearTrendLine";

        /// <summary>
        /// Quadratic trend line values.
        /// </summary>
        public const string QuadraticTrendLine_DataVariables = "QuadraticTrendLine_DataVariables";

        /// <summary>
        /// Quadratic trend line.
        /// </summary>
        public const string QuadraticTrendLine_Variable = "QuadraticTrendLine_Variable";

        /// <summary>
        /// Quad regression coefficients.
        /// </summary>
        public const string R2QuadraticTrendLine = "R2QuadraticTrendLine";

        /// <summary>
        /// Samples X values.
        /// </summary>
        public const string Samples_Variable = "Samples_Variable";

        /// <summary>
        /// Linear regression coefficients.
        /// </summary>
        public const string LinearCoefficients = "LinearCoefficients";

        /// <summary>
        /// Quadratic regression coefficients.
        /// </summary>
        public const string QuadraticCoefficients = "QuadraticCoefficients";
    }

    #endregion
}
