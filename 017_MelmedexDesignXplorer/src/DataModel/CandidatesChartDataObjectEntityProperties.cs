namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity CandidatesChart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CandidatesChartDataObjectEntityProperties
    {
        /// <summary>
        /// Show samples.
        /// </summary>
        public const string ShowSamples = "ShowSamples";

        /// <summary>
        /// Show candidates.
        /// </summary>
        public const string ShowCandidates = "ShowCandidates";

        /// <summary>
        /// Show verified candidates.
        /// </summary>
        public const string ShowVerifiedCandidates = "ShowVerifiedCandidates";

        /// <summary>
        /// Show starting point.
        /// </summary>
        public const string ShowStartingPoint = "ShowStartingPoint";

        /// <summary>
        /// Show custom candidates.
        /// </summary>
        public const string ShowCustomCandidates = "ShowCustomCandidates";

        /// <summary>
        /// Candidate coloring.
        /// </summary>
        public const string CandidatesColoringMethod = "CandidatesColoringMethod";

        /// <summary>
        /// Chart has samples.
        /// </summary>
        public const string HasSamples = "HasSamples";

        /// <summary>
        /// Chart has candidates.
        /// </summary>
        public const string HasCandidates = "HasCandidates";

        /// <summary>
        /// Chart has verified candidates.
        /// </summary>
        public const string HasVerifiedCandidates = "HasVerifiedCandidates";

        /// <summary>
        /// Chart has starting point.
        /// </summary>
        public const string HasStartingPoint = "HasStartingPoint";

        /// <summary>
        /// Chart has custom candidates.
        /// </summary>
        public const string HasCustomCandidates = "HasCustomCandidates";
    }

    #endregion
}
