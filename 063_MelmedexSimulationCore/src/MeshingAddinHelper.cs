/*
 * Decides whether a meshing container has geometry that can be meshed, by reading its recorded
 * upstream connections and probing the geometry each Geometry connection carries.
 * HasValidGeometryForMeshing calls IsMeshing first, then GetConnectionSet, which reads the nested
 * Connections map and has BuildConnectionSet flatten it into sorted Connection entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using System.IO.Compression;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core
{
    internal class MeshingAddinHelper
    {
        /// <summary>
        /// Answers only from the container type the project reports and returns true only when that
        /// type equals MeshingContainer.
        /// </summary>
        internal static bool IsMeshing(IFullContext context, DataContainerReference container)
        {
            var dtContainerType = context.Project.GetContainerType(container);
            if (dtContainerType.Equals(MeshingAddinConstants.MeshingContainer))
            {
                return true;
            }

            return false;
        }

        internal static bool HasValidGeometryForMeshing(IFullContext context, DataContainerReference containerRef)
        {
            if (!IsMeshing(context, containerRef))
            {
                return false;
            }
            var meshingContainerReference = containerRef;
            // Only the first ContainerConnections reference is used, and a container without one
            // fails the check early.
            var dRefContainerConnections = ProjectSchematicHelper.GetDataReferencesByType(context, meshingContainerReference, MeshingAddinConstants.ContainerConnections).TryFirst();
            if (dRefContainerConnections == null)
            {
                return false;
            }

            Set<Connection> connectionSet =  MeshingAddinHelper.GetConnectionSet(context, dRefContainerConnections);

            string oldConfigLoc;
            // The connections arrive sorted, so they are probed in a stable order, and the first
            // usable geometry ends the search with true.
            foreach (Connection connection in connectionSet)
            {
                if ( connection.dataType != "Geometry")//For now consider only Geometry data
                {
                    continue;
                }
                
                var geometryData = TransferDataHelper.RetrieveData(context, connection.upstreamEntity, connection.connectionGuid);
                // This kind of geometry counts only when GetLatestGeometryFromDesignModeler
                // returns a non-empty location; an empty location moves on to the next connection.
                if(geometryData.BaseName.Equals("GeometryDataObject"))
                {
                    var geoLoc = Addin.GetLatestGeometryFromDesignModeler(context, geometryData.Container, out oldConfigLoc);
                    if (string.IsNullOrEmpty(geoLoc))
                    {
                        continue;
                    }
                    return true;
                }
                else if (geometryData.BaseName.Equals("FEMGeometryDataObject"))
                {
                    var femGeometryData = DataModelHelper.GetProperty<DataReference>(context, geometryData, "FacetedGeometry");
                    var geoLoc = DataModelHelper.GetProperty<string>(context, femGeometryData, "Location");
                    if (File.Exists(geoLoc))
                    {
                        return true;
                    }
                }
            }

            // Reached when no Geometry connection yields a usable location, including when the set
            // is empty.
            return false;
        }

        internal static Set<Connection> GetConnectionSet(IFullContext context, DataReference dRefContainerConnections)
        {
            Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> connectionDict = null;
            // The map is keyed by upstream container, then data reference, then data type string,
            // and holds lists of connection GUIDs.
            connectionDict = DataModelHelper.GetProperty<Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>>>(context, dRefContainerConnections, "Connections");
            var connectionSet = BuildConnectionSet(connectionDict);
            return connectionSet;
        }

        /// <summary>
        /// Makes one Connection per GUID. For example, one container with one data reference whose
        /// Geometry entry lists two GUIDs gives two entries. A null map makes foreach throw.
        /// </summary>
        internal static Set<Connection> BuildConnectionSet(Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> connections)
        {
            var connectionList = new List<Connection>();
            foreach (var upcEntry in connections)
            {
                foreach (var dtEntry in upcEntry.Value)
                {
                    foreach (var cgEntry in dtEntry.Value)
                    {
                        foreach (var connGuid in cgEntry.Value)
                        {
                            connectionList.Add(new Connection(upcEntry.Key, dtEntry.Key, cgEntry.Key, connGuid));
                        }
                    }
                }
            }
          
            // The default comparer requires Connection to be comparable and sets the order in
            // which callers iterate.
            connectionList.Sort();
            var connectionSet = new Set<Connection>(connectionList);
            return connectionSet;
        }
    }
}
