/*
 * Exports geometry as the "IceModelGeometry" transfer type. It reuses the shared export factory
 * for creating, updating and destroying data but replaces its readiness check with a stricter one.
 */
using System.Collections.Generic;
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
    class IceModelTransferDataFactory : GeometryExportTransferDataFactory
    {
        public IceModelTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container, new List<string>(2))
        {
            // Registers the "model" suffix, so the base CreateData reuses an existing geometry
            // file with that suffix instead of exporting a new one.
            addFileType("model");
            _transferType = "IceModelGeometry";
        }

        /// <summary>
        /// Unlike the base check, this ignores the registered file types and the FEDB case. When
        /// _bRunning is false, only AGDB or SCDOC geometry passes, so a "model" file is refused
        /// here.
        /// </summary>
        public override bool CanCreateData()
        {
           //Check state of geometry, error if not at Design Modeler level
            if ( !_bRunning && (_geometryFileSuffix != "AGDB") && (_geometryFileSuffix != "SCDOC"))
            {
                
                StandardMessageEvent evt = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Information, 
                    "NeedsEditingInDM", "DMAddin", 
                    Melmedex.Core.Locale.Message.Format("EditNeededForExporting"), 
                    Melmedex.Core.Locale.Message.Format("EditNeededForExportingDetail"));
                 System.Threading.Thread.Sleep(100); // sleep is required, bug in framework fires the event too early without it.
                 EventManager.FrameworkInstance.PublishAndWait(evt);
                
                // The user has already been notified by this point, so the caller gets false and
                // creates no data.
                return false;
            }

            return true;
        }
    }
}
