namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ROMVariableDataObjectEntityProperties
	{
		public const string Value = "Value";

		public const string LowerBound = "LowerBound";

		public const string UpperBound = "UpperBound";

		public const string IsPublished = "IsPublished";
	}
}
