namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class LocalSensitivityCurvesChartDataObjectEntityProperties
    {
        /// <summary>
        /// The AxesRangeMode property constant.
        /// </summary>
        public const string AxesRangeMode = "AxesRangeMode";
        /// <summary>
        /// The Chart Resolution property constant.
        /// </summary>
        public const string ChartResolution = "ChartResolution";
        /// <summary>
        /// The Axes property constant.
        /// </summary>
        public const string Axes = "Axes";
        /// <summary>
        /// The XAxis property constant.
        /// </summary>
        public const string XAxis = "XAxis";
        /// <summary>
        /// The YAxis property constant.
        /// </summary>
        public const string YAxis = "YAxis";
        /// <summary>
        /// The Curve_Variables property constant.
        /// </summary>
        public const string Curve_Variables = "Curve_Variables";
        /// <summary>
        /// The Curve_DataVariables property constant.
        /// </summary>
        public const string Curve_DataVariables = "Curve_DataVariables";
        /// <summary>
        /// The Manuf_Variables property constant.
        /// </summary>
        public const string Manuf_Variables = "Manuf_Variables";
        /// <summary>
        /// The Manuf_DataVariables property constant.
        /// </summary>
        public const string Manuf_DataVariables = "Manuf_DataVariables";
        /// <summary>
        /// The ResponsePoint_Variable property constant.
        /// </summary>
        public const string ResponsePoint_Variable = "ResponsePoint_Variable"; 
        /// <summary>
        /// The ResponsePoint_DataVariables property constant.
        /// </summary>
        public const string ResponsePoint_DataVariables = "ResponsePoint_DataVariables";
        /// <summary>
        /// The StartingPoint_Variables property constant.
        /// </summary>
        public const string StartingPoint_Variables = "StartingPoint_Variables";
        /// <summary>
        /// The StartingPoint_DataVariables property constant.
        /// </summary>
        public const string StartingPoint_DataVariables = "StartingPoint_DataVariables";
    }


}
