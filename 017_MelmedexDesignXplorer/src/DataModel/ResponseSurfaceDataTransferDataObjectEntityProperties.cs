namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.Core.DataSpecs;
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ResponseSurfaceDataTransferDataObjectEntityProperties
	{
		public const string ResponseSurface = "ResponseSurface";

		public const string ParametricContext = "ParametricContext";
	}
}
