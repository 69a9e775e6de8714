namespace Melmedex.MELMEDEX.DataModel
{
    //--------------------------------------------------------
    // GENERATED CODE -- MANUAL EDITS WILL NOT BE PRESERVED
    //--------------------------------------------------------

    using System.CodeDom.Compiler;

    /* GENERATED CLASS */
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class InputFileDataObjectEntityProperties
    {

        public const string Parameters = "Parameters";
    

        public const string FileName = "FileName";
	}
}
