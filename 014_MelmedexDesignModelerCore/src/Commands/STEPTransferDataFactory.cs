/*
 * Exports geometry as the "STEPGeometry" transfer type through the shared export factory. Geometry
 * that already has a STEP or STP suffix counts as exported.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.DesignModeler.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Class to handle the STEP geometry transfer
    /// </summary>
    class STEPTransferDataFactory : GeometryExportTransferDataFactory
    {
        public STEPTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container, new List<string>(2))
        {
            // Both spellings are added, so geometry with either suffix passes CanCreateData and is
            // not exported again by CreateData. The list was created with room for exactly these
            // two entries.
            addFileType("STEP");
            addFileType("STP");
            _transferType = "STEPGeometry";
        }
        
    }
}
