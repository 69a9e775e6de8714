#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    using Melmedex.Core.DataModel;
    using System.CodeDom.Compiler;
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class FileMonitorPropertyEntityProperties
    {
        public const string FileName = "FileName";
        public const string UpdateInterval = "UpdateInterval";
    }
}
#pragma warning restore 1591
