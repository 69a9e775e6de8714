namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MinMaxSearchDataObjectEntityProperties
    {
        /// <summary>
        /// The Enabled property constant.
        /// </summary>
        public const string Enabled = "Enabled";
        /// <summary>
        /// The NumberInitialPoints property constant.
        /// </summary>
        public const string NumberInitialPoints = "NumberInitialPoints";
        /// <summary>
        /// The NumberStartPoints property constant.
        /// </summary>
        public const string NumberStartPoints = "NumberStartPoints";
    }


}
