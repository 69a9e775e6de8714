namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ParameterStatisticsDataObjectEntityProperties
	{
		public const string Parameter = "Parameter";

		public const string Model = "Model";

		public const string TableType = "TableType";

		public const string Mean = "Mean";

		public const string StandardDeviation = "StandardDeviation";

		public const string Skewness = "Skewness";

		public const string Kurtosis = "Kurtosis";

		public const string Entropy = "Entropy";

		public const string SignalNoiseSmall = "SignalNoiseSmall";

		public const string SignalNoiseNominal = "SignalNoiseNominal";

		public const string SignalNoiseLarge = "SignalNoiseLarge";

		public const string SigmaMinimum = "SigmaMinimum";

		public const string SigmaMaximum = "SigmaMaximum";

		public const string QuantileMinimum = "QuantileMinimum";

		public const string QuantileMaximum = "QuantileMaximum";

		public const string ProbabilityMinimum = "ProbabilityMinimum";

		public const string ProbabilityMaximum = "ProbabilityMaximum";

		public const string ProbabilityTable = "ProbabilityTable";

		public const string InvProbabilityTable = "InvProbabilityTable";

		public const string StatisticsChart = "StatisticsChart";
	}
}
