namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class SpiderChartDataObjectEntityProperties
	{
		public const string Labels = "Labels";

		public const string DataVariables = "DataVariables";

		public const string Variables = "Variables";
	}
}
