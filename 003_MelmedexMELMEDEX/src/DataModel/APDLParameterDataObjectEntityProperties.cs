namespace Melmedex.MELMEDEX.DataModel
{
    //--------------------------------------------------------
    // GENERATED CODE -- MANUAL EDITS WILL NOT BE PRESERVED
    //--------------------------------------------------------

    using System.CodeDom.Compiler;

    /* GENERATED CLASS */
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class APDLParameterDataObjectEntityProperties
    {

        public const string Value = "Value";
	}
}
