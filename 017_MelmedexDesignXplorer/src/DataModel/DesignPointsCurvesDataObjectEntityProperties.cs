namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity MatrixChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DesignPointsCurvesDataObjectEntityProperties
    {
        /// <summary>
        /// Axes.
        /// </summary>
        public const string Axes = "Axes";

        /// <summary>
        /// X bottom axis.
        /// </summary>
        public const string XBottomAxis = "XBottomAxis";

        /// <summary>
        /// Y left axis.
        /// </summary>
        public const string YLeftAxis = "YLeftAxis";

        /// <summary>
        /// X top axis.
        /// </summary>
        public const string XTopAxis = "XTopAxis";

        /// <summary>
        /// Y right axis.
        /// </summary>
        public const string YRightAxis = "YRightAxis";

        /// <summary>
        /// Variables.
        /// </summary>
        public const string Variables = "Variables";

        /// <summary>
        /// Variables.
        /// </summary>
        public const string DataVariables = "DataVariables";

        /// <summary>
        /// XAxes labels.
        /// </summary>
        public const string XAxesLabels = "XAxesLabels";
    }

    #endregion
}
