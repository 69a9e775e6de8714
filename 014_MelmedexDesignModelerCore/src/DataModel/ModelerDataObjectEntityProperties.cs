using System.CodeDom.Compiler;

namespace Melmedex.DesignModeler.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ModelerDataObjectEntityProperties
    {
        public const string AttachType    = "AttachType";
        public const string Caption       = "Caption";
        public const string GeometryHash  = "GeometryHash";
    }
}
