/*
 * Exposes data retrieval as a private command in the Mechanical namespace. It takes Entity and
 * ConnectionKey as parameters, passes them to TransferDataHelper.RetrieveData, and returns the
 * result through Data.
 */
using System;

using Melmedex.Core.DataModel; 
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("RetrieveSimulationData", Namespace = "Mechanical", Exposure = ExposureLevel.Private)]
    public class RetrieveSimulationDataCommand : CommandHelper
    {
        // Input arguments
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Guid ConnectionKey;

        // Return value
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        public override void ExecuteCommand(IFullContext context)
        {
            var data = TransferDataHelper.RetrieveData(context, Entity, ConnectionKey);

			// When the retrieved reference is null, the Data output is left unset.
			Output.SetIfNotNull(Data, data);
		}

        /// <summary>
        /// Nothing is checked here, so any arguments go straight to RetrieveData.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }


}
