using System.CodeDom.Compiler;

namespace Melmedex.DesignModeler.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class GeometryExportDataObjectEntityProperties
    {
        public const string DataType          = "DataType";
        public const string TransferFile      = "TransferFile";
        public const string IsDataUpToDate    = "IsDataUpToDate";
    }
}
