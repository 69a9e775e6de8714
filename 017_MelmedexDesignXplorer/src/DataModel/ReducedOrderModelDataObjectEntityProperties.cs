namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ReducedOrderModelDataObjectEntityProperties
	{
		public const string FittingType = "FittingType";

		public const string FileReference = "FileReference";
	}
}
