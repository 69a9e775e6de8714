namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity BaseSensitivityChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BaseSensitivityChartDataObjectEntityProperties
    {
        /// <summary>
        /// Mode.
        /// </summary>
        public const string Mode = "Mode";

        /// <summary>
        /// Bar chart.
        /// </summary>
        public const string BarChart = "BarChart";

        /// <summary>
        /// file labels on the plot.
        /// </summary>
        public const string Labels = "Labels";

        /// <summary>
        /// Bar variable parameters.
        /// </summary>
        public const string Bar_Variables = "Bar_Variables";

        /// <summary>
        /// Bar variable outputs.
        /// </summary>
        public const string Bar_DataVariables = "Bar_DataVariables";

        /// <summary>
        /// Bar manufacturable parameters.
        /// </summary>
        public const string Bar_ManufVariables = "Bar_ManufVariables";

        /// <summary>
        /// Bar manufacturable outputs.
        /// </summary>
        public const string Bar_ManufDataVariables = "Bar_ManufDataVariables";

        /// <summary>
        /// Pie chart.
        /// </summary>
        public const string PieChart = "PieChart";

        /// <summary>
        /// Pie variable outputs.
        /// </summary>
        public const string Pie_DataVariables = "Pie_DataVariables";

        /// <summary>
        /// Pie variable parameters.
        /// </summary>
        public const string Pie_Variables = "Pie_Variables";
    }

    #endregion
}
