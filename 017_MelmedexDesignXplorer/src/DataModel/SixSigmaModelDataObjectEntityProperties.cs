namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class SixSigmaModelDataObjectEntityProperties
	{
		public const string SampleGenType = "SampleGenType";

		public const string NumSamp = "NumSamp";
	}
}
