using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// What a downstream cell asks of a generated mesh: the mesh file type it reads.
    /// </summary>
    public class MeshingGeneratedMeshTransferDataArgs : ITransferDataArgs
    {
        public string DataType;
    }

    /// <summary>
    /// Opens a data connection to a generated mesh (the entity's AcquireDataConnection method).
    /// </summary>
    [Command("AcquireSimulationGeneratedMeshConnection", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class AcquireSimulationGeneratedMeshConnectionCommand : CommandHelper
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string DataType;

        [Parameter(IsReturnValue = true)]
        public Output<Guid> ConnectionKey;

        public override void ExecuteCommand(IFullContext context)
        {
            var args = new MeshingGeneratedMeshTransferDataArgs { DataType = DataType };
            Output.SetIfNotNull(ConnectionKey, DataModelHelper.TryBind<ITransferData>(context, Entity).AcquireDataConnection(context, args));
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }

    /// <summary>
    /// Hands back the data passed over one data connection of a generated mesh.
    /// </summary>
    [Command("RetrieveSimulationData", Namespace = "Meshing", Exposure = ExposureLevel.Private)]
    public class RetrieveSimulationDataCommand : CommandHelper
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Guid ConnectionKey;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        public override void ExecuteCommand(IFullContext context)
        {
            Output.SetIfNotNull(Data, DataModelHelper.TryBind<ITransferData>(context, Entity).RetrieveData(context, ConnectionKey));
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }

    /// <summary>
    /// Closes one data connection of a generated mesh.
    /// </summary>
    [Command("ReleaseSimulationDataConnection", Namespace = "Meshing", Exposure = ExposureLevel.Private)]
    public class ReleaseSimulationDataConnectionCommand : CommandHelper
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Guid ConnectionKey;

        public override void ExecuteCommand(IFullContext context)
        {
            DataModelHelper.TryBind<ITransferData>(context, Entity).ReleaseDataConnection(context, ConnectionKey);
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
