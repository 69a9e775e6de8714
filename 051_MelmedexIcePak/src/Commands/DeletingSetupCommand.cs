using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Principal;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Command to delete the setup
    /// </summary>
    [Command("DeletingSetup", Exposure = ExposureLevel.ClientProxy)]
    public class DeletingSetupCommand : ICommand
    {
        /// <summary>
        /// Setup container reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Execute DeletingSetupCommand
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            // The "as" cast yields null if the container object is not a DataObjectContainer;
            // every later step then dereferences it without a check.
            var containerObj = context.Project.GetContainerObject(this.Container, Addin.IcepakContainerKey) as DataObjectContainer;

            SetupDataObject icepakSetup = null;
            using (context.ContainerReadLock(this.Container))
            {
                icepakSetup = containerObj.GetDataObject<SetupDataObject>("SetupDataObject");
            }

            // The solver session is closed first, before its geometry link is released and its
            // data deleted. A setup with no "SetupDataObject" leaves icepakSetup null and this
            // call then throws.
            IceLauncher.SendMessage(context, icepakSetup.GetDataReference(), "Close", "");

            // Runs before the deletion loop so the connection is severed while the geometry object
            // still exists.
            this.ReleaseTransferData(context, containerObj, "Geometry");

            // Fetches the latest parameter values while the setup data can still be read.
            RetrieveParameterCommand.InvokeAndWait(context, Container, "");

            // Delete all data objects related with this setup
            IEnumerable<DataObject> dataObjects = containerObj.GetAllDataObjects();

            // Use a copy of data objects, because the data objects' deleting process will delete sub data objects,
            // the iterator will have some problems if the collection is modified during iterating
            List<DataObject> dataObjeList = new List<DataObject>(dataObjects);
            // Any exception during deletion is passed on, so a failure part way is reported to the
            // caller.
            try
            {
                using (context.ContainerWriteLock(this.Container))
                {
                    foreach (var dataObject in dataObjeList)
                    {
                        containerObj.DeleteDataObject(dataObject);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Release the geometry connection
        /// </summary>
        /// <param name="context"></param>
        /// <param name="containerObj"></param>
        /// <param name="transferType"></param>
        internal void ReleaseTransferData(IFullContext context, DataObjectContainer containerObj, string transferType)
        {
            // Any failure here is swallowed so the setup deletion in Execute continues.
            try
            {
                DMGeometryDataObject geometryDataObj = null;
                // Only the lookup runs under the read lock; the release call below runs outside
                // it.
                using (context.ContainerReadLock(this.Container))
                {
                    geometryDataObj = containerObj.GetDataObject<DMGeometryDataObject>("DMGeometry");
                }
                
                // With no geometry object there is no connection to release, but stored geometry
                // objects are still deleted by type below.
                if (geometryDataObj != null)
                {
                    ArgumentDictionary arguments = new ArgumentDictionary();
                    arguments.Add("ConnectionKey", geometryDataObj.Key);
                    // Call the release method to sever the connection
                    context.InvokeMethodAndWait(geometryDataObj.Data, "ReleaseDataConnection", arguments);
                }

                // Runs outside any container write lock, unlike the deletion loop in Execute.
                containerObj.DeleteDataObjectsByType("DMGeometryDataObject");
            }
            catch (Exception)
            {
            }
        }
    }
}
