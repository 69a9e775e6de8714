namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.Core.DataSpecs;
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class PointDataObjectEntityProperties
	{
		public const string TimeStamp = "TimeStamp";
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ResponsePointDataObjectEntityProperties
	{
		public const string Expressions = "Expressions";

		public const string Note = "Note";

		public const string IsUpToDate = "IsUpToDate";

		public const string DXContextName = "DXContextName";
	}
}
