namespace Melmedex.DesignXplorer.MetaModelManager
{
    /// <summary>Names of the settings and counters of the engine's optimizers and samplings. Not in the code base: written from the calls of 017, each name its own key.</summary>
    public static class MMConsts
    {
        public const string ID_CROSSOVER_PROBABILITY = "ID_CROSSOVER_PROBABILITY";
        public const string ID_CURRENT_ITERATION = "ID_CURRENT_ITERATION";
        public const string ID_CURRENT_PARETO_PERCENTAGE = "ID_CURRENT_PARETO_PERCENTAGE";
        public const string ID_CURRENT_STABILITY_PERCENTAGE = "ID_CURRENT_STABILITY_PERCENTAGE";
        public const string ID_MAX_NB_CANDIDATES = "ID_MAX_NB_CANDIDATES";
        public const string ID_MAX_NB_CYCLES = "ID_MAX_NB_CYCLES";
        public const string ID_MAX_NB_ITERATIONS = "ID_MAX_NB_ITERATIONS";
        public const string ID_MUTATION_PROBABILITY = "ID_MUTATION_PROBABILITY";
        public const string ID_NB_CANDIDATES = "ID_NB_CANDIDATES";
        public const string ID_NB_DUPLICATES = "ID_NB_DUPLICATES";
        public const string ID_NB_EVALS = "ID_NB_EVALS";
        public const string ID_NB_FAILURES = "ID_NB_FAILURES";
        public const string ID_NB_INITIAL_SAMPLES = "ID_NB_INITIAL_SAMPLES";
        public const string ID_NB_SAMPLES_PER_ITER = "ID_NB_SAMPLES_PER_ITER";
        public const string ID_PARETO_PERCENTAGE = "ID_PARETO_PERCENTAGE";
        public const string ID_RANDOM_GENERATOR_SEED = "ID_RANDOM_GENERATOR_SEED";
        public const string ID_SAMPLE_SET_SIZE = "ID_SAMPLE_SET_SIZE";
        public const string ID_STABILITY_CRITERION = "ID_STABILITY_CRITERION";
        public const string ID_TYPE_OF_DISC_CROSSOVER = "ID_TYPE_OF_DISC_CROSSOVER";
        public const string ID_TYPE_OF_INITIAL_SAMPLING = "ID_TYPE_OF_INITIAL_SAMPLING";
    }
}
