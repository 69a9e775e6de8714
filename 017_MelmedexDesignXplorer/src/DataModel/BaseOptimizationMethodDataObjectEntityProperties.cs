namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity BaseOptimizationMethod.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BaseOptimizationMethodDataObjectEntityProperties
    {
        /// <summary>
        /// Maximum number of samples and verification candidates.
        /// </summary>
        public const string MaximumNumberOfPermutations = "MaximumNumberOfPermutations";

        /// <summary>
        /// Convergence chart.
        /// </summary>
        public const string ConvergenceChart = "ConvergenceChart";
    }

    #endregion
}
