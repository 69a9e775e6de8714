/*
 * Exposes a local RetrieveFEMData command that passes the entity reference and connection key to
 * TransferDataHelper.RetrieveData and returns the result through Data. Its three attributes tie it
 * to RetrieveData on the FEMMesh, FEMSetup and Geometry entities.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.FEModeler.Core.DataModel
{
    [DataEntityMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "FEMMesh", "RetrieveData")]
    [DataEntityMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "FEMSetup", "RetrieveData")]
    [DataEntityMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Geometry", "RetrieveData")]
    [Command("RetrieveFEMData", Exposure = ExposureLevel.Local, Namespace = "FEModeler")]
    public class RetrieveFEMDataCommand : CommandHelper
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public System.Guid ConnectionKey;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        public override void ExecuteCommand(IFullContext context)
        {
            DataReference data = TransferDataHelper.RetrieveData(context, Entity, ConnectionKey);
            // Data stays unset when the helper returns null.
            Output.SetIfNotNull(Data, data);
        }

        /// <summary>
        /// No checks are made, so Entity and ConnectionKey reach the helper as given.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
