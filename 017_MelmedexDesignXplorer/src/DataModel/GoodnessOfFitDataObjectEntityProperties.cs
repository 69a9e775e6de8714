namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class GoodnessOfFitDataObjectEntityProperties
    {
        /// <summary>
        /// The Model property constant.
        /// </summary>
        public const string Model = "Model";
        /// <summary>
        /// The DiscreteExpressions property constant.
        /// </summary>
        public const string DiscreteExpressions = "DiscreteExpressions";
        /// <summary>
        /// The Goodness of Fit Table property constant.
        /// </summary>
        public const string GOFTable = "GOFTable";
        /// <summary>
        /// The ScatterChart property constant.
        /// </summary>
        public const string ScatterChart = "ScatterChart";
        /// <summary>
        /// The AdvancedGoodnessOfFitAvailable property constant.
        /// </summary>
        public const string AdvancedGoodnessOfFitAvailable = "AdvancedGoodnessOfFitAvailable";
        /// <summary>
        /// The VPGOFTable property constant.
        /// </summary>
        public const string VPGOFTable = "VPGOFTable";
        /// <summary>
        /// The CVGOFTable property constant.
        /// </summary>
        public const string CVGOFTable = "CVGOFTable";
    }


}
