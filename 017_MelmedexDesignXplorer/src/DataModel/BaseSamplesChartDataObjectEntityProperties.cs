namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity BaseSamplesChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BaseSamplesChartDataObjectEntityProperties
    {
        /// <summary>
        /// file labels on the plot.
        /// </summary>
        public const string Labels = "Labels";

        /// <summary>
        /// Parameter variables.
        /// </summary>
        public const string Variables = "Variables";

        /// <summary>
        /// Output variables.
        /// </summary>
        public const string DataVariables = "DataVariables";

        /// <summary>
        /// Colors to display.
        /// </summary>
        public const string Colors = "Colors";

        /// <summary>
        /// Has infeasible samples.
        /// </summary>
        public const string HasInfeasible = "HasInfeasible";

        /// <summary>
        /// Units of the parameter variables.
        /// </summary>
        public const string ParameterUnits = "ParameterUnits";

        public const string ParetoFrontsTimeStamp = "ParetoFrontsTimeStamp";
    }

    #endregion
}
