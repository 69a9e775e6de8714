namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	public enum enumCandidatesColoringMethods
	{
		ColoringPerPointType = 1, /// <summary>ColoringPerPointType</summary>
		ColoringPerOutputNature = 2 /// <summary>ColoringPerOutputNature</summary>
	}

	public enum WarningReasons
	{
		None = 0, /// <summary>None</summary>
		ImportantNumberOfInput = 1, /// <summary>ImportantNumberOfInput</summary>
		GeneratedDataApproved = 2 /// <summary>GeneratedDataApproved</summary>
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class OptimizationModelDataObjectEntityProperties
	{
		public const string OptimizationMethod = "OptimizationMethod";

		public const string MethodName = "MethodName";

		public const string NumberOfSamples = "NumberOfSamples";

		public const string NumberOfInitialSamples = "NumberOfInitialSamples";

		public const string MaximumNumberOfPermutations = "MaximumNumberOfPermutations";

		public const string NumberOfLHSInitialSamples = "NumberOfLHSInitialSamples";

		public const string NumberOfScreeningSamples = "NumberOfScreeningSamples";

		public const string NumberOfStartingPoints = "NumberOfStartingPoints";

		public const string NumSamplesPerIter = "NumSamplesPerIter";

		public const string ParetoPercentage = "ParetoPercentage";

		public const string MutationProbability = "MutationProbability";

		public const string CrossoverProbability = "CrossoverProbability";

		public const string CurrentParetoPercentage = "CurrentParetoPercentage";

		public const string CurrentStabilityPercentage = "CurrentStabilityPercentage";

		public const string MaxConvPercentage = "MaxConvPercentage";

		public const string MaxNumIterations = "MaxNumIterations";

		public const string MaxNumEvaluations = "MaxNumEvaluations";

		public const string MaxNumDomainReductions = "MaxNumDomainReductions";

		public const string MaxNumberReductionPerIteration = "MaxNumberReductionPerIteration";

		public const string PercentageOfDomainReductions = "PercentageOfDomainReductions";

		public const string ConvergenceTolerance = "ConvergenceTolerance";

		public const string RandomGeneratorSeed = "RandomGeneratorSeed";

		public const string MaxNumCycles = "MaxNumCycles";

		public const string DerivativeApproximationType = "DerivativeApproximationType";

		public const string InitialSamples = "InitialSamples";

		public const string TypeOfDiscCrossover = "TypeOfDiscCrossover";

		public const string TypeOfInitialSampling = "TypeOfInitialSampling";

		public const string TypeOfDiscEncoding = "TypeOfDiscEncoding";

		public const string ConstrHandlingType = "ConstrHandlingType";

		public const string SampleSetSize = "SampleSetSize";

		public const string MaxNumCandidates = "MaxNumCandidates";

		public const string VerifyCandidatePoints = "VerifyCandidatePoints";

		public const string Converged = "Converged";

		public const string NumIterations = "NumIterations";

		public const string NumberOfEvaluations = "NumberOfEvaluations";

		public const string NumberOfDomainReductions = "NumberOfDomainReductions";

		public const string NumberOfDuplicates = "NumberOfDuplicates";

		public const string NumberOfFailures = "NumberOfFailures";

		public const string NumCandidates = "NumCandidates";

		public const string Method = "Method";
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ScreeningOptimizationDataObjectEntityProperties
	{
		public const string NumberOfSamples = "NumberOfSamples";

		public const string MaxNumCandidates = "MaxNumCandidates";

		public const string SampleSetSize = "SampleSetSize";

		public const string NumberOfEvaluations = "NumberOfEvaluations";

		public const string NumberOfFailures = "NumberOfFailures";

		public const string NumCandidates = "NumCandidates";

		public const string Converged = "Converged";

		public const string NumberOfDuplicates = "NumberOfDuplicates";
	}
}
