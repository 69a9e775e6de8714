namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MOGAOptimizationDataObjectEntityProperties
    {
        /// <summary>
        /// The NumberOfInitialSamples property constant.
        /// </summary>
        public const string NumberOfInitialSamples = "NumberOfInitialSamples";
        /// <summary>
        /// The NumSamplesPerIter property constant.
        /// </summary>
        public const string NumSamplesPerIter = "NumSamplesPerIter";
        /// <summary>
        /// The ParetoPercentage property constant.
        /// </summary>
        public const string ParetoPercentage = "ParetoPercentage";
        /// <summary>
        /// The StabilityCriterion property constant.
        /// </summary>
        public const string StabilityCriterion = "StabilityCriterion";
        /// <summary>
        /// The MutationProbability property constant.
        /// </summary>
        public const string MutationProbability = "MutationProbability";
        /// <summary>
        /// The CrossoverProbability property constant.
        /// </summary>
        public const string CrossoverProbability = "CrossoverProbability";
        /// <summary>
        /// The MaxNumIterations property constant.
        /// </summary>
        public const string MaxNumIterations = "MaxNumIterations";
        /// <summary>
        /// The RandomGeneratorSeed property constant.
        /// </summary>
        public const string RandomGeneratorSeed = "RandomGeneratorSeed";
        /// <summary>
        /// The MaxNumCycles property constant.
        /// </summary>
        public const string MaxNumCycles = "MaxNumCycles";
        /// <summary>
        /// The TypeOfDiscCrossover property constant.
        /// </summary>
        public const string TypeOfDiscCrossover = "TypeOfDiscCrossover";
        /// <summary>
        /// The TypeOfInitialSampling property constant.
        /// </summary>
        public const string TypeOfInitialSampling = "TypeOfInitialSampling";
        /// <summary>
        /// The MaxNumCandidates property constant.
        /// </summary>
        public const string MaxNumCandidates = "MaxNumCandidates";
        /// <summary>
        /// The SampleSetSize property constant.
        /// </summary>
        public const string SampleSetSize = "SampleSetSize";
        /// <summary>
        /// The NumberOfFailures property constant.
        /// </summary>
        public const string NumberOfFailures = "NumberOfFailures";
        /// <summary>
        /// The NumCandidates property constant.
        /// </summary>
        public const string NumCandidates = "NumCandidates";
        /// <summary>
        /// The Converged property constant.
        /// </summary>
        public const string Converged = "Converged";
        /// <summary>
        /// The NumIterations property constant.
        /// </summary>
        public const string NumIterations = "NumIterations";
        /// <summary>
        /// The NumberOfEvaluations property constant.
        /// </summary>
        public const string NumberOfEvaluations = "NumberOfEvaluations";
        /// <summary>
        /// The CurrentParetoPercentage property constant.
        /// </summary>
        public const string CurrentParetoPercentage = "CurrentParetoPercentage";
        /// <summary>
        /// The CurrentStabilityPercentage property constant.
        /// </summary>
        public const string CurrentStabilityPercentage = "CurrentStabilityPercentage";
        /// <summary>
        /// The NumberOfDuplicates property constant.
        /// </summary>
        public const string NumberOfDuplicates = "NumberOfDuplicates";
    }


}
