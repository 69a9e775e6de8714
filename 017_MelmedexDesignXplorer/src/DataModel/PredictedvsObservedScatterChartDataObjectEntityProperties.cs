namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class PredictedvsObservedScatterChartDataObjectEntityProperties
	{
		public const string GOF = "GOF";

		public const string Outputs = "Outputs";

		public const string XAxis = "XAxis";

		public const string YAxis = "YAxis";

		public const string DiagonalLine_DataVariables = "DiagonalLine_DataVariables";

		public const string DiagonalLine_Variable = "DiagonalLine_Variable";

		public const string PredictedSamples_DataVariables = "PredictedSamples_DataVariables";

		public const string ObservedSamples_DataVariables = "ObservedSamples_DataVariables";

		public const string Output_Variables = "Output_Variables";

		public const string ShowVerificationPoints = "ShowVerificationPoints";

		public const string ShowLearningPoints = "ShowLearningPoints";

		public const string PredictedVerifPoints_DataVariables = "PredictedVerifPoints_DataVariables";

		public const string ObservedVerifPoints_DataVariables = "ObservedVerifPoints_DataVariables";

		public const string OutputVerif_Variables = "OutputVerif_Variables";
	}
}
