using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The nature of a parameter axis.
    /// </summary>
    public enum DevParamAxisNature
    {
        /// <summary>
        /// Continuous axis.
        /// </summary>
        Continuous = 0,

        /// <summary>
        /// Axis based on manufacturable values.
        /// </summary>
        ManufacturableValues = 1,

        /// <summary>
        /// Discrete axis.
        /// </summary>
        Discrete = 2
    }

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DeveloperChartDataObjectEntityProperties
    {
        /// <summary>
        /// The Axes property constant.
        /// </summary>
        public const string Axes = "Axes";
        /// <summary>
        /// The XAxisNature property constant.
        /// </summary>
        public const string XAxisNature = "XAxisNature";
        /// <summary>
        /// The YAxisNature property constant.
        /// </summary>
        public const string YAxisNature = "YAxisNature";
        /// <summary>
        /// the Is3DModeAvailable property constant.
        /// </summary>
        public const string Is3DModeAvailable = "Is3DModeAvailable";
        /// <summary>
        /// The Data Field 1 property constant.
        /// </summary>
        public const string GraphicsVariable = "GraphicsVariable";
        /// <summary>
        /// The Data Field 1 property constant.
        /// </summary>
        public const string GraphicsVariableManuf = "GraphicsVariableManuf";
        /// <summary>
        /// The Data Field 2 property constant.
        /// </summary>
        public const string GraphicsXAxis = "GraphicsXAxis";
        /// <summary>
        /// The Data Field 3 property constant.
        /// </summary>
        public const string GraphicsYAxis = "GraphicsYAxis";
        /// <summary>
        /// The Data Field 4 property constant.
        /// </summary>
        public const string GraphicsZAxis = "GraphicsZAxis";
        /// <summary>
        /// The Data Variables property constant.
        /// </summary>
        public const string DataVariables = "DataVariables";
    }

}
