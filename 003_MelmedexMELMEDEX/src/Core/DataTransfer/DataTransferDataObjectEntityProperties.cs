namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    //--------------------------------------------------------
    // GENERATED CODE -- MANUAL EDITS WILL NOT BE PRESERVED
    //--------------------------------------------------------

    using System.CodeDom.Compiler;

    /* GENERATED CLASS */
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DataTransferDataObjectEntityProperties
    {

        public const string FileName = "FileName";
    

        public const string Deleted = "Deleted";
    

        public const string Data = "Data";
    

        public const string Key = "Key";
    

        public const string UpstreamContainer = "UpstreamContainer";
	}
}
