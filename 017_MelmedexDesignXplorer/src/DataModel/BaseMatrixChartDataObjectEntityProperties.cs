namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity BaseMatrixChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BaseMatrixChartDataObjectEntityProperties
    {
        /// <summary>
        /// Variables.
        /// </summary>
        public const string DataVariables = "DataVariables";

        /// <summary>
        /// Variables.
        /// </summary>
        public const string Variables = "Variables";
    }

    #endregion
}
