using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Acquires a simulation generated mesh transfer item.
    /// </summary>
    [Command("AcquireSimulationGeneratedMeshConnection",
    Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal,
    Namespace = "Mechanical"
)]
    public class AcquireSimulationGeneratedMeshConnectionCommand : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The entity to start acquisition from.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Entity;

        /// <summary>
        /// Type of the acquisition.
        /// </summary>
        [Parameter]
        public string DataType;

        /// <summary>
        /// The connectionkey for the acquisition.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<System.Guid> ConnectionKey;

        /// <summary>
        /// Returns the ConnectionKey.
        /// </summary>
        /// <param name="context">The context to action on.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Only DataType is carried into the arguments; the entity itself is passed separately
            // when the connection is acquired.
            SimGeneratedMeshTransferDataArgs args = new SimGeneratedMeshTransferDataArgs();
            args.DataType = DataType;

            // The return value of TryBind is used without a null check, so an entity that does not
            // bind to ITransferData fails on the next call rather than here.
            ITransferData _ITransferData = DataModelHelper.TryBind
            <ITransferData>(context, Entity);

            System.Guid _result = _ITransferData.AcquireDataConnection(context, args);
            // The key is written to the output parameter only through SetIfNotNull, so callers may
            // not receive a value.
            Output.SetIfNotNull(ConnectionKey, _result);
        }

        /// <summary>
        /// Does nothing as properties are used to specify the arguments
        /// </summary>
        /// <param name="context">Context to process in</param>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
