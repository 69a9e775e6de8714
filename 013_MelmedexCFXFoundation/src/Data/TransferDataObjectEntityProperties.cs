/*
 * Name constant that the TransferDataObject reader passes to GetProperty; the writer spells the
 * same string literally.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.CFX.Foundation.Data
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TransferDataObjectEntityProperties
    {
        public const string DataConnections = "DataConnections";
    }
}
