using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Class to handle the ModMesh (Design Modeler) geometry transfer.  This transfer type is a bit special
    /// in that it is not really an export type.
    /// </summary>
    class ModMeshTransferDataFactory : GeometryExportTransferDataFactory
    {
        /// <summary>
        /// Build the new ModMesh transfer data factory.
        /// </summary>
        /// <param name="context">Command query context this factory will run within.</param>
        /// <param name="container">Geometry data container we will output the new transfer data.</param>
        public ModMeshTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container, new List<string>(1))
        {
            // A MODMESH suffix counts as directly usable, but CanCreateData below decides creation
            // on its own.
            addFileType("MODMESH");
            _transferType = "Modeler";
        }

        /// <summary>
        /// Allowed only for SC geometry: either the modeler is running on SC geometry, or the file
        /// is SCDOC.
        /// </summary>
        public override bool CanCreateData()
        {
           // DesignModeler doesnt produce SC geometries so we wont support this export if we are on SC geometry the tracker never really gets reset.

            if ((_bRunning && _isSCGeom) || (_geometryFileSuffix == "SCDOC"))
            {
                // Creation is allowed only in these cases.
                return true;
            }
            // For SC geometry that is not SCDOC, with the modeler closed, false is returned
            // without any message.
            if ((!_isSCGeom) || (_geometryFileSuffix == "AGDB"))
            {
                StandardMessageEvent evt = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Information,
                "DMNotSupportedForModMesh", "DMAddin",
                Melmedex.Core.Locale.Message.Format("DMNotSupportedForModMesh"),
                Melmedex.Core.Locale.Message.Format("EditNeededForExportingDetail"));
                System.Threading.Thread.Sleep(100); // sleep is required, bug in framework fires the event too early without it.
                EventManager.FrameworkInstance.PublishAndWait(evt);
            }

            // Every path that is not SC-compatible refuses creation.
            return false;
        }

	}
}
