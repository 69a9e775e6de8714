namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DiscreteLevelDataObjectEntityProperties
    {
        /// <summary>
        /// The Value property constant.
        /// </summary>
        public const string Value = "Value";
        /// <summary>
        /// The Index property constant.
        /// </summary>
        public const string Index = "Index";
        /// <summary>
        /// The Parameter property constant.
        /// </summary>
        public const string Parameter = "Parameter";
        /// <summary>
        /// The ParameterID property constant.
        /// </summary>
        public const string ParameterID = "ParameterID";
    }


}
