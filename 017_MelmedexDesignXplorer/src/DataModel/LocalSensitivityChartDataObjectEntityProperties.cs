namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class LocalSensitivityChartDataObjectEntityProperties
    {
        /// <summary>
        /// The AxesRangeMode property constant.
        /// </summary>
        public const string AxesRangeMode = "AxesRangeMode";
        /// <summary>
        /// The YAxis property constant.
        /// </summary>
        public const string YAxis = "YAxis";
    }


}
