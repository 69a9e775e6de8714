/*
 * Specializes the blade geometry transfer factory by giving its data the "ThroughflowGeometry"
 * transfer type. It overrides nothing, so every create, update and destroy step comes from the
 * inherited base factory.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Class to handle the blade geometry transfers
    /// </summary>
    class ThroughFlowGeometryTransferDataFactory : BladeGeometryTransferDataFactory
    {
        public ThroughFlowGeometryTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container)
        {
            // The base constructor has already run here, so any use of the transfer type inside it
            // sees the value from before this assignment.
            _transferType = "ThroughflowGeometry";
        }
    }
}
