/*
 * Keeps a setup container's links to its upstream sources in step with the sources currently
 * connected to it. For the geometry and heat-loss sources it either links a listed source or, when
 * that source is no longer listed but a stored object remains, releases that object's data
 * connection and deletes it. The project source is only linked, never removed. Execute chooses the
 * action for each source type, and CreateTransferData does the linking: it holds a read lock on
 * the source, suspends it around each blocking acquire call, then records the returned key and
 * data reference under a write lock on the target.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;

namespace Melmedex.IcePak.Commands
{
    [Command("DataSourcesChanged", Exposure = ExposureLevel.Internal)]
    public class DataSourcesChangedCommand : ICommand
    {
        /// <summary>
        /// Target container; if it is null the command does nothing.
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        /// <summary>
        /// Maps a source type name such as "Geometry" to the list of containers supplying it.
        /// </summary>
        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        public void Execute(IFullContext context)
        {
            // Both parameters are optional, so a call missing either one is a no-op.
            if (SourceContainers == null || Container == null)
                return;

            // Only containers of the add-in's setup type are handled; any other container type
            // returns without changes.
            if (context.Project.GetContainerType(Container) != Addin.ContainerInfo.SetupContainerType)
                return;

            // Any exception from the steps below is passed on to the caller; a failure partway
            // leaves earlier links and deletions in place.
            try
            {
                // Looked up once and shared by the geometry and heat-loss branches below.
                DataObjectContainer doContainer = context.Project.GetContainerObject(Container, Addin.IcepakContainerKey) as DataObjectContainer;

                List<DataContainerReference> containers;
                // Holds the source type name most recently passed to CreateTransferData.
                string type = string.Empty;

                // When a geometry source is listed, only its first container is linked; an empty
                // list throws here and ends the whole command.
                if (SourceContainers.TryGetValue("Geometry", out containers))
                {
                    type = "Geometry";
                    CreateTransferData(context, type, containers[0], Container);
                }
                else if (doContainer.HasDataObject<DMGeometryDataObject>("DMGeometry"))
                {
                    // Read under a read lock so the stored key and data reference can be used
                    // after the lock is released.
                    DMGeometryDataObject geoObject = null;
                    using (context.ContainerReadLock(Container))
                    {
                        geoObject = doContainer.GetDataObject<DMGeometryDataObject>("DMGeometry");
                    }                            

                    if (geoObject != null)
                    {
                        // The stored Key is the Guid returned by the earlier AcquireDataConnection
                        // call, so the source can drop that same connection.
                        ArgumentDictionary arguments = new ArgumentDictionary();
                        arguments.Add("ConnectionKey", geoObject.Key);
                        context.InvokeMethodAndWait(geoObject.Data, "ReleaseDataConnection", arguments);
                    }

                    // Deletion changes the container, so it needs the write lock rather than the
                    // read lock used above.
                    using (context.ContainerWriteLock(Container))
                    {
                        doContainer.DeleteDataObjectsByType("DMGeometry");
                    }                            

                    using (context.ContainerReadLock(Container))
                    {
                        doContainer.GetDataObject<SetupDataObject>("SetupDataObject");
                    }                           
                }

                // Handled independently of geometry, so one call can link geometry and remove heat
                // loss, or the reverse.
                if (SourceContainers.TryGetValue("PrirezaHeatLossDataObject", out containers))
                {
                    type = "PrirezaHeatLossDataObject";
                    CreateTransferData(context, type, containers[0], Container);
                }
                else if (doContainer.HasDataObject<PrirezaHeatLossDataObject>("PrirezaLoad"))
                {
                    PrirezaHeatLossDataObject heatLossObj = null;
                    using (context.ContainerReadLock(Container))
                    {
                        heatLossObj = doContainer.GetDataObject<PrirezaHeatLossDataObject>("PrirezaLoad");
                    }
                        
                    if (heatLossObj != null)
                    {
                        ArgumentDictionary arguments = new ArgumentDictionary();
                        arguments.Add("ConnectionKey", heatLossObj.Key);
                        context.InvokeMethodAndWait(heatLossObj.Data, "ReleaseDataConnection", arguments);
                    }

                    using (context.ContainerWriteLock(Container))
                    {
                        doContainer.DeleteDataObjectsByType("PrirezaLoad");
                    }
                        
                    using (context.ContainerReadLock(Container))
                    {
                        doContainer.GetDataObject<SetupDataObject>("SetupDataObject");
                    }  
                }

                // The project source has no removal branch; when it is not listed, any existing
                // project object is left unchanged.
                if (SourceContainers.TryGetValue("IcePakProject", out containers))
                {
                    type = "IcePakProject";
                    CreateTransferData(context, type, containers[0], Container);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Creates one connection per data reference of the given type in the source container and
        /// records it in the target container.
        /// </summary>
        private static void CreateTransferData(IFullContext context, string type, DataContainerReference sourceContainer, DataContainerReference container)
        {
            // The read lock on the source is held for the whole enumeration of its data
            // references.
            using (context.ContainerReadLock(sourceContainer))
            {
                foreach (DataReference dataRef in context.Project.GetDataReferencesByType(sourceContainer, type))
                {
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    // Maps the source type name to the DataType argument that tells the source
                    // which kind of connection to open.
                    if (type == "Geometry")
                    {
                        dictionary.Add("DataType", "IceModelGeometry");
                    }
                    else if (type == "PrirezaHeatLossDataObject")
                    {
                        dictionary.Add("DataType", "PrirezaHeatLoss");
                    }
                    else if (type == "IcePakProject")
                    {
                        dictionary.Add("DataType", "IcePakProject");
                    }

                    Guid id = Guid.Empty;
                    // The source's read lock is suspended only for the blocking
                    // AcquireDataConnection call and is then restored for the rest of the loop.
                    using (context.SuspendContainerLock(sourceContainer))
                    {
                        // The call's result is unboxed to Guid, so a result of any other type
                        // throws InvalidCastException.
                        id = (Guid)context.InvokeMethodAndWait(dataRef, "AcquireDataConnection", new ArgumentDictionary(dictionary));
                    }
                    DataObjectContainer doContainer = context.Project.GetContainerObject(container, Addin.IcepakContainerKey) as DataObjectContainer;
                    using (context.ContainerWriteLock(container))
                    {
                        // Geometry and heat-loss references each get a new object that stores the
                        // source container, key and reference.
                        if (type == "Geometry")
                        {
                            DMGeometryDataObject dmGeometryObj = new DMGeometryDataObject("DMGeometry", doContainer);
                            dmGeometryObj.GeometryContainer = sourceContainer;
                            dmGeometryObj.Key = id;
                            dmGeometryObj.Data = dataRef;
                        }
                        else if (type == "PrirezaHeatLossDataObject")
                        {
                            PrirezaHeatLossDataObject haeatLossObj = new PrirezaHeatLossDataObject("PrirezaLoad", doContainer);
                            haeatLossObj.HeatLossContainer = sourceContainer;
                            haeatLossObj.Key = id;
                            haeatLossObj.Data = dataRef;
                        }
                        else if (type == "IcePakProject")
                        {
                            // The project object must already exist; if it is missing, the
                            // acquired key is not recorded anywhere.
                            IcePakProjectDataObject icepakObj = doContainer.GetDataObject<IcePakProjectDataObject>("IcePakProject");
                            if (icepakObj != null)
                            {
                                icepakObj.Key = id;
                                icepakObj.Data = dataRef;
                            }
                        }
                    }
                }
            }
        }
    }
}
