using System;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity ASOOptimization.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class AsoOptimizationDataObjectEntityProperties
    {
        /// <summary>
        /// Number of initial samples.
        /// </summary>
        public const string NumberOfInitialSamples = "NumberOfInitialSamples";

        /// <summary>
        /// Random generator seed.
        /// </summary>
        public const string RandomGeneratorSeed = "RandomGeneratorSeed";

        /// <summary>
        /// Number of cycles (retries) for the optimization.
        /// </summary>
        public const string MaxNumCycles = "MaxNumCycles";

        /// <summary>
        /// Number of samples to use for the optimization.
        /// </summary>
        public const string NumberOfScreeningSamples = "NumberOfScreeningSamples";

        /// <summary>
        /// Number of starting points to use for the optimization.
        /// </summary>
        public const string NumberOfStartingPoints = "NumberOfStartingPoints";

        /// <summary>
        /// Maximum number of evaluations per SQP iteration in the configuration.
        /// </summary>
        public const string MaxNumEvaluations = "MaxNumEvaluations";

        /// <summary>
        /// Maximum number of domain reductions in the configuration.
        /// </summary>
        public const string MaxNumDomainReductions = "MaxNumDomainReductions";

        /// <summary>
        /// Number of reductions per iteration in the configuration.
        /// </summary>
        public const string PercentageOfDomainReductions = "PercentageOfDomainReductions";

        /// <summary>
        /// Convergence tolerance for the optimization.
        /// </summary>
        public const string ConvergenceTolerance = "ConvergenceTolerance";

        /// <summary>
        /// Maximum space reduction per iteration for the optimization.
        /// </summary>
        public const string MaxNumberReductionPerIteration = "MaxNumberReductionPerIteration";

        /// <summary>
        /// Number of candidates for the optimization.
        /// </summary>
        public const string MaxNumCandidates = "MaxNumCandidates";

        /// <summary>
        /// Number of domain reductions.
        /// </summary>
        public const string NumberOfDomainReductions = "NumberOfDomainReductions";

        /// <summary>
        /// Convergence of the optimization.
        /// </summary>
        public const string Converged = "Converged";

        /// <summary>
        /// The number of evaluations for the optimization.
        /// </summary>
        public const string NumberOfEvaluations = "NumberOfEvaluations";

        /// <summary>
        /// Size of the sample set.
        /// </summary>
        public const string SampleSetSize = "SampleSetSize";

        /// <summary>
        /// Number of failures for the optimization.
        /// </summary>
        public const string NumberOfFailures = "NumberOfFailures";

        /// <summary>
        /// Number of candidates.
        /// </summary>
        public const string NumCandidates = "NumCandidates";

        /// <summary>
        /// Number of duplicates.
        /// </summary>
        public const string NumberOfDuplicates = "NumberOfDuplicates";
    }

    #endregion
}
