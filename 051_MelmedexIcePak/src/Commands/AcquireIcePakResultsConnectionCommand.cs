using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Command registered for internal use; it opens a results data connection on Entity through
    /// AcquireDataConnectionHelper and hands back its key.
    /// </summary>
    [Command("AcquireIcePakResultsConnection", Exposure = ExposureLevel.Internal)]
    public class AcquireIcePakResultsConnectionCommand : ICommand
    {
        [Parameter()] public DataReference Entity;

        [Parameter()] public string DataType;

        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<Guid> ConnectionKey;

        public void Execute(IFullContext context)
        {
            AcquireDataConnectionHelper<ResultsDataTransfer> helper = new AcquireDataConnectionHelper<ResultsDataTransfer>(Entity, DataType);
            Output.SetIfNotNull(ConnectionKey, helper.Execute(context, Addin.IcepakContainerKey, DataType));
        }
    }
}
