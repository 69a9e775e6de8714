using System.CodeDom.Compiler;

namespace Melmedex.DesignModeler.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TransferDataEntityProperties
    {
        public const string ConnectionKeys    = "ConnectionKeys";
        public const string Data              = "Data";
    }
}
