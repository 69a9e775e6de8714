/*
 * Property name constant for ID, given as a string for use as a data-model property key.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.CFX.Foundation.DataTransfer
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CFXMeshDataLinkEntityProperties
    {
        public const string ID = "ID";
    }
}
