using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.IcePak.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public static class PrirezaHeatLossDataObjectEntityProperties
    {
        public const string HeatLossContainer = "HeatLossContainer";
        public const string Key = "Key";
        public const string Data = "Data";
    }
}
