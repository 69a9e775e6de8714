namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class RomBuilderModelDataObjectEntityProperties
	{
		public const string ConstructionType = "ConstructionType";

		public const string NumMode = "NumMode";

		public const string MaxRelativeError = "MaxRelativeError";

		public const string ProjectionStrategy = "ProjectionStrategy";

		public const string StoreSnapshots = "StoreSnapshots";

		public const string LogFile = "LogFile";
	}
}
