#pragma warning disable 1591

using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ContainerConnectionsEntityProperties
    {
        public const string Connections = "Connections";
    }
}

#pragma warning restore 1591
