using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// DeleteGeometry Command: Callback command to allow clean-up of deleted Geometry containers
    /// </summary>
    [Command("DeleteGeometry", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Delete")]
    public class DeleteGeometry : ICommand
    {
        /// <summary>
        /// Parameter Container: The geometry container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;


        /// <summary>
        /// Do not call this method directly!
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Resolves the container to its "Geometry" data reference; every later step works on
            // this reference or its container.
            DataReference dataReference = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
            // Runs before any clean-up so that a busy geometry tool stops the delete with nothing
            // yet released or removed.
            Addin.throwExceptionIfGeometryAppBusy(context, dataReference);

            var upstreamConnectionDictionary = DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, 
                dataReference, "UpstreamConnections");
            
            // Each entry pairs an upstream reference with the Guid of its connection, and both are
            // passed on to release that link.
            foreach (var upstream in upstreamConnectionDictionary)
            {
                // Release Data Connections pointing to any upstream containers
                TransferDataHelper.ReleaseDataConnection(context, upstream.Key, upstream.Value);
            }

            // The editor is closed before parameters are cleared and files unregistered, so no
            // open editor is left on a geometry whose data is being removed.
            Addin.CloseGeometryEditorIfOpen(context, dataReference, false);
            Addin.clearExistingParameters(context, dataReference);

            //remove all geometry files
            Addin.UnregisterAllGeometryFiles(context, dataReference.Container);

            // Remove Global Files
            Addin.RemoveGeometryContainerGlobalFiles(context, dataReference);
          
            // Remove Transfer Data Files
            Addin.RemoveGeometryTransferData(context, dataReference);
        }
    }
}
