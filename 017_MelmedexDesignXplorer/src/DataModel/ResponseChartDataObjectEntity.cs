namespace Melmedex.DesignXplorer.DataModel
{
	using System;
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	[Melmedex.Core.DataSpecs.Spec(OptionLabels=new string[] {
			"2D",
			"3D",
			"2D Slices"})]
	public enum enumResponseChartModes
	{
		Curve2D = 1, /// <summary>Curve2D</summary>
		Surface3D = 2, /// <summary>Surface3D</summary>
		Slices2D = 3 /// <summary>Slices2D</summary>
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ResponseChartDataObjectEntityProperties
	{
		public const string Mode = "Mode";

		public const string Is3DModeAvailable = "Is3DModeAvailable";

		public const string ChartResolutionAlongX = "ChartResolutionAlongX";

		public const string ChartResolutionAlongY = "ChartResolutionAlongY";

		public const string NumberOfSlices = "NumberOfSlices";

		public const string ShowDesignPoints = "ShowDesignPoints";

		public const string Axes = "Axes";

		public const string ChartXY = "ChartXY";

		public const string ChartXY_XAxis = "ChartXY_XAxis";

		public const string ChartXY_YAxis = "ChartXY_YAxis";

		public const string ChartXY_Variables = "ChartXY_Variables";

		public const string ChartXY_DataVariables = "ChartXY_DataVariables";

		public const string ChartXY_DOEVariable = "ChartXY_DOEVariable";

		public const string ChartXY_DOEDataVariables = "ChartXY_DOEDataVariables";

		public const string ChartXY_ManufVariables = "ChartXY_ManufVariables";

		public const string ChartXY_ManufDataVariables = "ChartXY_ManufDataVariables";

		public const string ChartXYZ = "ChartXYZ";

		public const string ChartXYZ_XAxis = "ChartXYZ_XAxis";

		public const string ChartXYZ_YAxis = "ChartXYZ_YAxis";

		public const string ChartXYZ_ZAxis = "ChartXYZ_ZAxis";

		public const string ChartXYZ_Variable = "ChartXYZ_Variable";

		public const string ChartXYZ_DataVariables = "ChartXYZ_DataVariables";

		public const string ChartXYZ_DOEVariable = "ChartXYZ_DOEVariable";

		public const string ChartXYZ_DOEDataVariables = "ChartXYZ_DOEDataVariables";

		public const string ChartXYZ_ManufVariable = "ChartXYZ_ManufVariable";

		public const string ChartXYZ_ManufDataVariables = "ChartXYZ_ManufDataVariables";
	}

	public enum enumAxesRangeModes
	{
		OutputParameterMinMax = 1, /// <summary>OutputParameterMinMax</summary>
		ChartData = 2 /// <summary>ChartData</summary>
	}

	[System.FlagsAttribute()]
	public enum enumAxisRestrictions
	{
		None = 0, /// <summary>None</summary>
		CanBeInputParameter = 1, /// <summary>CanBeInputParameter</summary>
		CanBeOutputParameter = 2, /// <summary>CanBeOutputParameter</summary>
		CanBeDesignPoints = 4, /// <summary>CanBeDesignPoints</summary>
		CanBeUnassigned = 8, /// <summary>CanBeUnassigned</summary>
		CanBeAllInputParameters = 16, /// <summary>CanBeAllInputParameters</summary>
		Input = CanBeInputParameter, Output = CanBeOutputParameter, Ordinate = CanBeDesignPoints, OptionalAssignment = CanBeUnassigned, ParameterNotAssigned = CanBeAllInputParameters
	}
}
