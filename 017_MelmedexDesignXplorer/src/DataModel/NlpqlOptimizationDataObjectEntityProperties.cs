namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class NlpqlOptimizationDataObjectEntityProperties
    {
        /// <summary>
        /// The MaxConvPercentage property constant.
        /// </summary>
        public const string MaxConvPercentage = "MaxConvPercentage";
        /// <summary>
        /// The InitialFiniteDifferenceDelta property constant.
        /// </summary>
        public const string InitialFiniteDifferenceDelta = "InitialFiniteDifferenceDelta";
        /// <summary>
        /// The MaxNumIterations property constant.
        /// </summary>
        public const string MaxNumIterations = "MaxNumIterations";
        /// <summary>
        /// The DerivativeApproximationType property constant.
        /// </summary>
        public const string DerivativeApproximationType = "DerivativeApproximationType";
        /// <summary>
        /// The MaxNumCandidates property constant.
        /// </summary>
        public const string MaxNumCandidates = "MaxNumCandidates";
        /// <summary>
        /// The NumIterations property constant.
        /// </summary>
        public const string NumIterations = "NumIterations";
        /// <summary>
        /// The NumberOfEvaluations property constant.
        /// </summary>
        public const string NumberOfEvaluations = "NumberOfEvaluations";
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
        /// The NumberOfDuplicates property constant.
        /// </summary>
        public const string NumberOfDuplicates = "NumberOfDuplicates";
    }


}
