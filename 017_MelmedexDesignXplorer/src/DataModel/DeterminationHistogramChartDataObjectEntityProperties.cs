namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DeterminationHistogramChartDataObjectEntityProperties
    {
        /// <summary>
        /// The Output Parameters property constant.
        /// </summary>
        public const string OutputParameters = "OutputParameters";
        /// <summary>
        /// The Input Parameters property constant.
        /// </summary>
        public const string InputParameters = "InputParameters";
        /// <summary>
        /// The Bar Chart Data property constant.
        /// </summary>
        public const string BarChart = "BarChart";
        /// <summary>
        /// The Label property constant.
        /// </summary>
        public const string Label = "Label";
        /// <summary>
        /// The Bars Variables property constant.
        /// </summary>
        public const string Bar_Variables = "Bar_Variables";
        /// <summary>
        /// The Data Variables property constant.
        /// </summary>
        public const string Bar_DataVariables = "Bar_DataVariables";
        /// <summary>
        /// The Determination Type Chart property constant.
        /// </summary>
        public const string DeterminationType = "DeterminationType";
        /// <summary>
        /// The X Bottom Axis property constant.
        /// </summary>
        public const string XBottomAxis = "XBottomAxis";
        /// <summary>
        /// The Y Left Axis property constant.
        /// </summary>
        public const string YLeftAxis = "YLeftAxis";
        /// <summary>
        /// The Axes property constant.
        /// </summary>
        public const string Axes = "Axes";
        /// <summary>
        /// The full model r2 property constant.
        /// </summary>
        public const string FullModelR2 = "FullModelR2";
        /// <summary>
        /// The max r2 threshold property constant
        /// </summary>
        public const string ThresholdR2 = "ThresholdR2";
    }


}
