using System;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity AMOOptimization.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class AmoOptimizationDataObjectEntityProperties
    {
        /// <summary>
        /// Number of initial samples in the configuration .
        /// </summary>
        public const string NumberOfInitialSamples = "NumberOfInitialSamples";

        /// <summary>
        /// Number of samples per iteration in the configuration.
        /// </summary>
        public const string NumSamplesPerIter = "NumSamplesPerIter";

        /// <summary>
        /// Pareto percentage in the configuration.
        /// </summary>
        public const string ParetoPercentage = "ParetoPercentage";

        /// <summary>
        /// Stability criterion in the configuration.
        /// </summary>
        public const string StabilityCriterion = "StabilityCriterion";

        /// <summary>
        /// Mutation probability in the configuration.
        /// </summary>
        public const string MutationProbability = "MutationProbability";

        /// <summary>
        /// Crossover probability in the configuration.
        /// </summary>
        public const string CrossoverProbability = "CrossoverProbability";

        /// <summary>
        /// Maximum number of iterations allowed for the optimization in the configuration.
        /// </summary>
        public const string MaxNumIterations = "MaxNumIterations";

        /// <summary>
        /// Random generator seed to use.
        /// </summary>
        public const string RandomGeneratorSeed = "RandomGeneratorSeed";

        /// <summary>
        /// Maximum number of retries allowed for the optimization in the configuration.
        /// </summary>
        public const string MaxNumCycles = "MaxNumCycles";

        /// <summary>
        /// Initial sampling to use for the method in the configuration.
        /// </summary>
        public const string TypeOfInitialSampling = "TypeOfInitialSampling";

        /// <summary>
        /// Type of discrete crossover to use for no disc in the configuration.
        /// </summary>
        public const string TypeOfDiscCrossover = "TypeOfDiscCrossover";

        /// <summary>
        /// Maximum number of verified candidates for the optimization.
        /// </summary>
        public const string MaxNumCandidates = "MaxNumCandidates";

        /// <summary>
        /// Current Pareto percentage.
        /// </summary>
        public const string CurrentParetoPercentage = "CurrentParetoPercentage";

        /// <summary>
        /// Current stability percentage.
        /// </summary>
        public const string CurrentStabilityPercentage = "CurrentStabilityPercentage";

        /// <summary>
        /// Convergence of the optimization.
        /// </summary>
        public const string Converged = "Converged";

        /// <summary>
        /// Number of iterations.
        /// </summary>
        public const string NumIterations = "NumIterations";

        /// <summary>
        /// The numbe rof evaluations for the optimization.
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
