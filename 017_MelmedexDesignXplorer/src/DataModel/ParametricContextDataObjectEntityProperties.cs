namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ParametricContextDataObjectEntityProperties
	{
		public const string ID = "ID";

		public const string ParameterSet = "ParameterSet";

		public const string ParameterSetChanged = "ParameterSetChanged";

		public const string ApprovedGeneratedDataTimeStamp = "ApprovedGeneratedDataTimeStamp";
	}
}
