using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Missing from the first commit (its invoker, AcquireSetupDataConnectionInvoker, and the setup objects' specs name
    /// it): acquires a connection to a setup's data, as AcquireSimulationGeneratedMeshConnectionCommand does for the
    /// generated mesh.
    /// </summary>
    [Command("AcquireSetupDataConnection", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "Mechanical")]
    public class AcquireSetupDataConnection : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Entity;

        [Parameter]
        public string DataType;

        [Parameter(IsReturnValue = true)]
        public Output<System.Guid> ConnectionKey;

        public override void ExecuteCommand(IFullContext context)
        {
            SimGeneratedMeshTransferDataArgs args = new SimGeneratedMeshTransferDataArgs { DataType = DataType };
            ITransferData transferData = DataModelHelper.TryBind<ITransferData>(context, Entity);
            Output.SetIfNotNull(ConnectionKey, transferData.AcquireDataConnection(context, args));
        }
    }
}
