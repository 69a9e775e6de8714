using System;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity CorrelationModel.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CorrelationModelDataObjectEntityProperties
    {
        /// <summary>
        /// Specifies the linear correlation/determination coefficient type.
        /// </summary>
        public const string LinearCorrelationType = "LinearCorrelationType";

        /// <summary>
        /// Number of samples to use.
        /// </summary>
        public const string NumberSamples = "NumberSamples";

        /// <summary>
        /// Restart mode.
        /// </summary>
        public const string RestartMode = "RestartMode";

        /// <summary>
        /// Specifies the auto stop Type.
        /// </summary>
        public const string AutoStopType = "AutoStopType";

        /// <summary>
        /// Mean value accuracy.
        /// </summary>
        public const string MeanValueAccuracy = "MeanValueAccuracy";

        /// <summary>
        /// Standard deviation accuracy.
        /// </summary>
        public const string StandardDeviationAccuracy = "StandardDeviationAccuracy";

        /// <summary>
        /// Frequency of convergence checks.
        /// </summary>
        public const string ConvergenceCheckFrequency = "ConvergenceCheckFrequency";

        /// <summary>
        /// Size of the sample set.
        /// </summary>
        public const string SampleSetSize = "SampleSetSize";

        /// <summary>
        /// Convergence flag.
        /// </summary>
        public const string Converged = "Converged";

        /// <summary>
        /// Relevance threshold.
        /// </summary>
        public const string RelevanceThreshold = "RelevanceThreshold";

        /// <summary>
        /// Correlation filtering on or off.
        /// </summary>
        public const string CorrelationFiltering = "CorrelationFiltering";

        /// <summary>
        /// R2 contribution filtering on or off.
        /// </summary>
        public const string R2ContributionFiltering = "R2ContributionFiltering";

        /// <summary>
        /// Maximum number of major inputs.
        /// </summary>
        public const string MaximumNumberMajorInputs = "MaximumNumberMajorInputs";
    }

    #endregion
}
