namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.Core.DataSpecs;
	using Melmedex.DesignXplorer.Interop;


	[Melmedex.Core.DataSpecs.Spec(OptionLabels=new string[] {
			"2D",
			"3D"})]
	public enum enumTradeoffChartModes
	{
		Curve2D = 1, /// <summary>Curve2D</summary>
		Surface3D = 2 /// <summary>Surface3D</summary>
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class TradeoffChartDataObjectEntityProperties
	{
		public const string Mode = "Mode";

		public const string Is3DModeAvailable = "Is3DModeAvailable";

		public const string NumberOfParetoFront = "NumberOfParetoFront";

		public const string ShowInfeasiblePoints = "ShowInfeasiblePoints";

		public const string Axes = "Axes";

		public const string ChartXY = "ChartXY";

		public const string ChartXY_XAxis = "ChartXY_XAxis";

		public const string ChartXY_YAxis = "ChartXY_YAxis";

		public const string ChartXY_Variable = "ChartXY_Variable";

		public const string ChartXY_Variable_Infeas = "ChartXY_Variable_Infeas";

		public const string ChartXY_DataVariables = "ChartXY_DataVariables";

		public const string ChartXY_DataVariables_Infeas = "ChartXY_DataVariables_Infeas";

		public const string ChartXYZ = "ChartXYZ";

		public const string ChartXYZ_XAxis = "ChartXYZ_XAxis";

		public const string ChartXYZ_YAxis = "ChartXYZ_YAxis";

		public const string ChartXYZ_ZAxis = "ChartXYZ_ZAxis";

		public const string ChartXYZ_Variable = "ChartXYZ_Variable";

		public const string ChartXYZ_Variable_Infeas = "ChartXYZ_Variable_Infeas";

		public const string ChartXYZ_DataVariables = "ChartXYZ_DataVariables";

		public const string ChartXYZ_DataVariables_Infeas = "ChartXYZ_DataVariables_Infeas";

		public const string HasInfeasible = "HasInfeasible";

		public const string ParetoFrontsTimeStamp = "ParetoFrontsTimeStamp";
	}
}
