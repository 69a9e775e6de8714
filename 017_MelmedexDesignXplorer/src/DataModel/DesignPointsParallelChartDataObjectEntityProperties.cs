namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity DesignPointParallelChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DesignPointsParallelChartDataObjectEntityProperties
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
    }

    #endregion
}
