namespace Melmedex.DesignXplorer.MetaModelManager
{
    /// <summary>Names of the settings and counters of the engine's optimizers and samplings. Not in the code base: written from the calls of 017, each
    /// the key 017's other methods read and write the same setting under (e.g. "ID_NumDuplicates", "ID_SampleSetSize").</summary>
    public static class MMConsts
    {
        public const string ID_CROSSOVER_PROBABILITY = "ID_CrossoverProbability";
        public const string ID_CURRENT_ITERATION = "ID_CurrentIteration";
        public const string ID_CURRENT_PARETO_PERCENTAGE = "ID_CurrentParetoPercentage";
        public const string ID_CURRENT_STABILITY_PERCENTAGE = "ID_CurrentStabilityPercentage";
        public const string ID_MAX_NB_CANDIDATES = "ID_MaxNumCandidates";
        public const string ID_MAX_NB_CYCLES = "ID_MaxNumCycles";
        public const string ID_MAX_NB_ITERATIONS = "ID_MaxNumIterations";
        public const string ID_MUTATION_PROBABILITY = "ID_MutationProbability";
        public const string ID_NB_CANDIDATES = "ID_NumCandidates";
        public const string ID_NB_DUPLICATES = "ID_NumDuplicates";
        public const string ID_NB_EVALS = "ID_NumEvaluations";
        public const string ID_NB_FAILURES = "ID_NumFailures";
        public const string ID_NB_INITIAL_SAMPLES = "ID_NumberOfInitialSamples";
        public const string ID_NB_SAMPLES_PER_ITER = "ID_NumSamplesPerIter";
        public const string ID_PARETO_PERCENTAGE = "ID_ParetoPercentage";
        public const string ID_RANDOM_GENERATOR_SEED = "ID_RandomGeneratorSeed";
        public const string ID_SAMPLE_SET_SIZE = "ID_SampleSetSize";
        public const string ID_STABILITY_CRITERION = "ID_StabilityCriterion";
        public const string ID_TYPE_OF_DISC_CROSSOVER = "ID_TypeOfDiscCrossover";
        public const string ID_TYPE_OF_INITIAL_SAMPLING = "ID_TypeOfInitialSampling";
    }
}
