/*
 * Decides whether a Mechanical simulation container has usable geometry, and flattens stored
 * connection data into a sorted set. IsMechanicalModel gates HasValidGeometryForSimulation. The
 * check then reads the container's first ContainerConnections reference and turns its
 * "Connections" property into a Set through GetConnectionSet and BuildConnectionSet. It walks only
 * the connections with a "Geometry" data type. For each one it fetches the upstream data and tests
 * whether the backing geometry file can still be found. The first usable geometry returns true,
 * and anything else leads to false.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using ProjectSchematicHelper = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper;
using Set = Melmedex.Utilities.Collections.Set<Melmedex.Meshing.Core.DataModel.Connection>;

namespace Melmedex.Meshing.Core
{
    class MechanicalAddinHelper
    {
        #region Methods
        ///
        /// Checks to see if the containerObject is for different versions of mechanical
        ///
        internal static bool IsMechanicalModel(IFullContext context, DataContainerReference container)
        {
            // Matches the type string exactly against
            // MechanicalAddinConstants.SimulationContainer. Any other type, including other
            // simulation types, returns false.
            var containerType = context.Project.GetContainerType(container);
            if (containerType.Equals(MechanicalAddinConstants.SimulationContainer)) return true;
            return false;
        }
        #endregion

        #region Methods
        ///
        /// Checks if ContainerConnections has a valid geometry connection.
        ///
        internal static bool HasValidGeometryForSimulation(IFullContext context, DataContainerReference containerRef)
        {
            if (!IsMechanicalModel(context, containerRef)) return false;

            var connectionsProp = ProjectSchematicHelper.GetDataReferencesByType(context, containerRef, MechanicalAddinConstants.ContainerConnections);
            // Only the first ContainerConnections reference is examined. If there is none, the
            // result is false.
            var connectionsData = ListOperations.TryFirst(connectionsProp);
            if (connectionsData == null) return false;

            // there is a Geometry data type connection, now check if it is valid.
            var connectionSet = GetConnectionSet(context, connectionsData);
            foreach (var connection in connectionSet)
            {
                if (connection.dataType != "Geometry") continue;

                // Retrieves the data the upstream entity transfers over this connection's guid.
                // What happens next depends on the BaseName of the returned reference.
                var geometryRef = TransferDataHelper.RetrieveData(context, connection.upstreamEntity, connection.connectionGuid);
                if (geometryRef.BaseName.Equals("GeometryDataObject"))
                {
                    // check if file is not deleted:
                    string displayName; //not used
                    var geoFileLoc = Addin.GetLatestGeometryFromDesignModeler(context, geometryRef.Container, out displayName);
                    // An empty or null path means this connection has no usable geometry, so the
                    // loop moves on to the next connection rather than returning false.
                    if (string.IsNullOrEmpty(geoFileLoc)) continue;
                    return true;
                }
                if (geometryRef.BaseName.Equals("FEMGeometryDataObject"))
                {
                    // check if file is not deleted:
                    var fGeo = DataModelHelper.GetProperty<DataReference>(context, geometryRef, "FacetedGeometry");
                    var fileLoc = DataModelHelper.GetProperty<string>(context, fGeo, "Location");
                    // File.Exists returns false for a null or empty location, so a missing faceted
                    // file falls through to the next connection.
                    if (System.IO.File.Exists(fileLoc)) return true;
                }
            }
            // No valid Geometry Connection or valid Geometry:
            return false;
        }

        ///
        /// Gets the connection set of a ContainerConnections object.
        ///
        /// takes ContainerConnection object
        ///
        internal static Set GetConnectionSet(IFullContext context, DataReference dRefContainerConnections)
        {
            // The nesting runs container, then data reference, then a string key, then a list of
            // guids. BuildConnectionSet flattens exactly these four levels.
            Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> connections = null;
            connections = DataModelHelper.GetProperty<Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>>>(context, dRefContainerConnections, "Connections");
            var connectionSet = BuildConnectionSet(connections);

            return connectionSet;
        }

        ///
        /// Builds a connection set.
        ///
        /// takes Connection object
        ///
        internal static Set BuildConnectionSet(Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> connections)
        {
            var connList = new List<Connection>();
            // Produces one Connection per guid. For example, one container with one data reference
            // whose key lists two guids yields two Connection objects. A null dictionary throws
            // NullReferenceException when the loop starts.
            foreach (var conn in connections)
            {
                foreach (var conn2 in conn.Value)
                {
                    foreach (var conn3 in conn2.Value)
                    {
                        foreach (var conn4 in conn3.Value)
                        {
                            connList.Add(new Connection(conn.Key, conn2.Key, conn3.Key, conn4));
                        }
                    }
                }
            }
            // Sorting relies on Connection's own comparison. The list is sorted before it is
            // passed to the Set constructor.
            connList.Sort();
            var connectionSet = new Set(connList);
            return connectionSet;
        }
        #endregion
    }
}
