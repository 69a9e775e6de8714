/*
 * Specializes the blade geometry transfer factory by giving its data the "BladeProfileGeometry"
 * transfer type. It overrides nothing, so creating, updating and destroying data all come from the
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
    class BladeProfileGeometryTransferDataFactory : BladeGeometryTransferDataFactory
    {
        public BladeProfileGeometryTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container)
        {
            // The base constructor runs before this line, so any use of this field inside that
            // constructor does not see this value.
            _transferType = "BladeProfileGeometry";
        }
    }
}
