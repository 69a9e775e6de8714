using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.IcePak.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public static class SetupDataObjectEntityProperties
    {
        public const string StandaloneStatusQuery = "StandaloneStatusQuery";
        public const string WorkingDirectory = "WorkingDirectory";
        public const string XmlFile = "XmlFile";
        public const string ConnectionGuid = "ConnectionGuid";
        public const string InputType = "InputType";
        public const string State = "State";
        public const string WorkbenchColorScheme = "WorkbenchColorScheme";
    }
}
