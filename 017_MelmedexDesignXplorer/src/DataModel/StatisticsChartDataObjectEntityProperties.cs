namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class StatisticsChartDataObjectEntityProperties
	{
		public const string FittingDistributionType = "FittingDistributionType";

		public const string Parameter = "Parameter";

		public const string XAxis = "XAxis";

		public const string YLeftAxis = "YLeftAxis";

		public const string YRightAxis = "YRightAxis";

		public const string PDF_Variable = "PDF_Variable";

		public const string CDF_Variable = "CDF_Variable";

		public const string CDFScatter_Variable = "CDFScatter_Variable";

		public const string PDFApproximate_Variable = "PDFApproximate_Variable";

		public const string CDFApproximate_Variable = "CDFApproximate_Variable";

		public const string PDF_DataVariables = "PDF_DataVariables";

		public const string CDF_DataVariables = "CDF_DataVariables";

		public const string CDFScatter_DataVariables = "CDFScatter_DataVariables";

		public const string PDFApproximate_DataVariables = "PDFApproximate_DataVariables";

		public const string CDFApproximate_DataVariables = "CDFApproximate_DataVariables";
	}
}
