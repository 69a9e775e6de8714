using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Command registered for internal use; it hands back the results data that the connection
    /// of ConnectionKey on Entity carries, through RetrieveDataHelper.
    /// </summary>
    [Command("RetrieveIcePakResults", Exposure = ExposureLevel.Internal)]
    public class RetrieveIcePakResultsCommand : ICommand
    {
        [Parameter()] public DataReference Entity;

        [Parameter()] public Guid ConnectionKey;

        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> Data;

        public void Execute(IFullContext context)
        {
            RetrieveDataHelper<ResultsDataTransfer> helper = new RetrieveDataHelper<ResultsDataTransfer>(Entity, ConnectionKey);
            Output.SetIfNotNull(Data, helper.Execute(context, Entity.Type));
        }
    }
}
