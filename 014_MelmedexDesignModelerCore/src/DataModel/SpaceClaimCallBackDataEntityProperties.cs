using System;
using System.CodeDom.Compiler;

namespace Melmedex.DesignModeler.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SpaceClaimCallBackDataEntityProperties
    {
        public const string Guid = "Guid";
    }
}
