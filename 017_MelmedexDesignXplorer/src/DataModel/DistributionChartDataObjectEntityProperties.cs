namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DistributionChartDataObjectEntityProperties
    {
        /// <summary>
        /// The Parameter property constant.
        /// </summary>
        public const string Parameter = "Parameter";
        /// <summary>
        /// The XAxis property constant.
        /// </summary>
        public const string XAxis = "XAxis";
        /// <summary>
        /// The YLeftAxis property constant.
        /// </summary>
        public const string YLeftAxis = "YLeftAxis";
        /// <summary>
        /// The YRightAxis property constant.
        /// </summary>
        public const string YRightAxis = "YRightAxis";
        /// <summary>
        /// The PDF Variable property constant.
        /// </summary>
        public const string PDF_Variable = "PDF_Variable";
        /// <summary>
        /// The CDF Variable property constant.
        /// </summary>
        public const string CDF_Variable = "CDF_Variable";
        /// <summary>
        /// The Data Variables property constant.
        /// </summary>
        public const string DataVariables = "DataVariables";
    }


}
