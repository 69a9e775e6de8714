namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ResponseSurfaceModelDataObjectEntityProperties
	{
		public const string FittingType = "FittingType";

		public const string KernelVariationType = "KernelVariationType";

		public const string NumberOfCells = "NumberOfCells";

		public const string ScreeningMode = "ScreeningMode";

		public const string RandomGeneratorSeed = "RandomGeneratorSeed";

		public const string MaximumNumberOfGenerations = "MaximumNumberOfGenerations";

		public const string DisplayLevel = "DisplayLevel";

		public const string LogFile = "LogFile";

		public const string RefinementType = "RefinementType";

		public const string MaxNumberRefinementPointsKriging = "MaxNumberRefinementPointsKriging";

		public const string MaxNumberRefinementPointsGA = "MaxNumberRefinementPointsGA";

		public const string NumberRefinementPoints = "NumberRefinementPoints";

		public const string MaxPredictedRelativeError = "MaxPredictedRelativeError";

		public const string PredictedRelativeError = "PredictedRelativeError";

		public const string MaximumRelativeErrorSparseGrid = "MaximumRelativeErrorSparseGrid";

		public const string MaximumDepth = "MaximumDepth";

		public const string CurrentRelativeError = "CurrentRelativeError";

		public const string MaxNumberRefinementPointsSparseGrid = "MaxNumberRefinementPointsSparseGrid";

		public const string Converged = "Converged";

		public const string ConvergenceState = "ConvergenceState";

		public const string RefinementCombinationType = "RefinementCombinationType";

		public const string OutputVarCombinations = "OutputVarCombinations";

		public const string ErrorMinimizationCriteria = "ErrorMinimizationCriteria";

		public const string CrowdingDistSeparationPercentage = "CrowdingDistSeparationPercentage";

		public const string CrowdingDistSeparationPercentageGA = "CrowdingDistSeparationPercentageGA";

		public const string GenerateVerificationPoints = "GenerateVerificationPoints";

		public const string NumberVerificationPoints = "NumberVerificationPoints";

		public const string MaximumNumberRefinementPointsPerIteration = "MaximumNumberRefinementPointsPerIteration";
	}
}
