namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	public enum enumSamplesChartModes
	{
		Candidates = 1, /// <summary>Candidates</summary>
		ParetoFront = 2 /// <summary>ParetoFront</summary>
	}

	public enum enumChartColoringMethods
	{
		ColoringPerFront = 1, /// <summary>ColoringPerFront</summary>
		ColoringPerSample = 2 /// <summary>ColoringPerSample</summary>
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class SamplesChartDataObjectEntityProperties
	{
		public const string Mode = "Mode";

		public const string NumberOfParetoFront = "NumberOfParetoFront";

		public const string ColoringMethod = "ColoringMethod";

		public const string ShowInfeasiblePoints = "ShowInfeasiblePoints";
	}
}
