/*
 * Property name constants that the SolutionDataLink reader passes to GetProperty. The writer's
 * setters repeat these strings as literals, so changing a value here alters reads only, not
 * writes.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.CFX.Foundation.DataTransfer
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SolutionDataLinkEntityProperties
    {
        public const string ID = "ID";
        public const string SecondID = "SecondID";
        public const string DataEntityType = "DataEntityType";
        public const string SystemName = "SystemName";
        public const string LastFilename = "LastFilename";
    }
}
