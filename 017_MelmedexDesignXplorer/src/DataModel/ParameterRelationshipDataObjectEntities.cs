namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ParameterRelationshipDataObjectEntityProperties
	{
		public const string LeftExpression = "LeftExpression";

		public const string LeftExpressionValue = "LeftExpressionValue";

		public const string LeftExpressionUnitName = "LeftExpressionUnitName";

		public const string LeftExpressionQuantityName = "LeftExpressionQuantityName";

		public const string RightExpression = "RightExpression";

		public const string RightExpressionValue = "RightExpressionValue";

		public const string RightExpressionUnitName = "RightExpressionUnitName";

		public const string RightExpressionQuantityName = "RightExpressionQuantityName";

		public const string RelationshipType = "RelationshipType";

		public const string Enabled = "Enabled";

		public const string ErrorMessage = "ErrorMessage";

		public const string IsFeasible = "IsFeasible";

		public const string Model = "Model";

		public const string Chart = "Chart";

		public const string HasConstantLeftExpression = "HasConstantLeftExpression";

		public const string HasConstantRightExpression = "HasConstantRightExpression";
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ParameterRelationshipChartDataObjectEntityProperties
	{
		public const string ParameterRelationship = "ParameterRelationship";
	}
}
