namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ParametricTableDataObjectEntityProperties
	{
		public const string DimCol = "DimCol";

		public const string DimRow = "DimRow";

		public const string InitialObject = "InitialObject";

		public const string IsUpToDate = "IsUpToDate";

		public const string OutputValuesEditable = "OutputValuesEditable";

		public const string HasUpdateOrder = "HasUpdateOrder";

		public const string MaxUpdateOrder = "MaxUpdateOrder";
	}
}
