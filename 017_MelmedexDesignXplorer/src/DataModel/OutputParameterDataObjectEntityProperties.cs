namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class OutputParameterDataObjectEntityProperties
	{
		public const string LowerBound = "LowerBound";

		public const string CurrentValue = "CurrentValue";

		public const string UpperBound = "UpperBound";

		public const string MaximumPredictedError = "MaximumPredictedError";

		public const string InheritFromModelSettings = "InheritFromModelSettings";

		public const string MaxPredictedRelativeError = "MaxPredictedRelativeError";

		public const string PredictedRelativeError = "PredictedRelativeError";

		public const string EnableAutoRefinement = "EnableAutoRefinement";

		public const string Tolerance = "Tolerance";

		public const string TransformationType = "TransformationType";

		public const string FTestFiltering = "FTestFiltering";

		public const string IgnoreForFiltering = "IgnoreForFiltering";

		public const string CalculatedExtremum = "CalculatedExtremum";

		public const string IsDerived = "IsDerived";

		public const string IsDerivedDependentFromOutput = "IsDerivedDependentFromOutput";
	}
}
