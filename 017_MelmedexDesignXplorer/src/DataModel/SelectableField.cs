namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class SelectableFieldContextDataObjectEntityProperties
	{
		public const string InfoFileExist = "InfoFileExist";

		public const string AssociatedModel = "AssociatedModel";
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class SelectableFieldDataObjectEntityProperties
	{
		public const string Enabled = "Enabled";

		public const string FieldName = "FieldName";

		public const string FieldInfo = "FieldInfo";

		public const string _componentNames = "_componentNames";

		public const string _fieldName = "_fieldName";

		public const string _order = "_order";
	}
}
