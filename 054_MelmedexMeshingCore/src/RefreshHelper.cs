/*
 * Checks upstream sources before a meshing container is refreshed, and works out how its geometry
 * is attached. The verify method gathers non-simulation sources from the modified-upstream
 * dictionary through DataSourceHelper, keeps those the caller asked to refresh, and throws one
 * user exception naming every failed container. The small predicates share one convention: a null
 * refresh list means every upstream container is requested. GetAttachType reads the geometry
 * source's properties under that source container's read lock and maps its import analysis type to
 * a dimension.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// Utility class for refreshing a mechanical container
    /// </summary>
    class RefreshHelper
    {
        /// <summary>
        /// Verifies that all non-simulation-natured upstream containers are in a valid
        /// state for refresh.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="modifiedUpstreamContainers">The dictionary of modified upstream containers.</param>
        public static void VerifyUpstreamContainerStatesValidForRefresh(IProtectedContext context, SourceContainerDictionary modifiedUpstreamContainers, ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh)
        {
            // Failures are gathered into one message instead of thrown at the first, so the user
            // sees every failed container at once; ok records whether any name was appended.
            bool ok = true;
            string m = Message.Format("The following components need attention before proceeding:");
            // Get all non-simulation upstream entities.
            var helper = new DataSourceHelper(context);
            Dictionary<string, List<DataContainerReference>> entities = helper.GetNonSimulationSources(context, modifiedUpstreamContainers);
            foreach (var kvp in entities)
            {
                // A null refresh list counts every container as requested, while an empty list
                // matches none here.
                foreach (var cont in kvp.Value)
                {
                    // Check if the container was requested to refresh.
                    if (upstreamContainersToRefresh == null || upstreamContainersToRefresh.Contains(cont))
                    {
                        // Get the state
                        if (StateHelper.GetCellState(context, cont) == Melmedex.ProjectSchematic.State.Failed)
                        {
                            m += "\n\t" + cont.Name;
                            ok = false;
                        }
                    }
                }
            }
            if (!ok)
            {
                // Thrown only after all sources are checked, with one tab-indented line per failed
                // container.
                throw new AddinUserException(m);
            }
        }

        public static bool ContainerRefreshRequested(DataModel.Connection c, ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh)
        {
            // An empty list returns false for every connection, unlike
            // RefreshAllUpstreamContainers, which treats empty as all.
            return upstreamContainersToRefresh == null || upstreamContainersToRefresh.Contains(c.container);
        }
        public static bool ContainerInModifiedList(DataModel.Connection c, SourceContainerDictionary modifiedUpstreamContainers)
        {
            // ContainsKey is checked first so the indexer is never used on a missing type key.
            return modifiedUpstreamContainers.ContainsKey(c.upstreamEntity.Type) &&
                    modifiedUpstreamContainers[c.upstreamEntity.Type].Contains(c.container);
        }
        public static bool RefreshAllUpstreamContainers(ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh)
        {
            // Null and empty both mean refresh everything.
            return upstreamContainersToRefresh == null || upstreamContainersToRefresh.Count == 0;
        }

        public static GeometryAttachType GetAttachType(IProtectedContext context, DataContainerReference modelContainer)
        {
            var helper = new DataSourceHelper(context);
            var geoRef = helper.GetSourceEntity(modelContainer, "Geometry");
            if (geoRef != null)
            {
                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> obj;
                // The property snapshot is taken under the source container's read lock, and the
                // lock is released before the values are inspected.
                using (context.ContainerReadLock(geoRef.Container))
                {
                    obj = context.Project.GetProperties(geoRef);
                }
                if (obj.ContainsKey("GeometryImportAnalysisType"))
                {
                    // A value of 0 gives ThreeDimensional and 1 gives TwoDimensional; for example,
                    // a stored 1 skips this branch and matches the next one.
                    if ((int)(obj["GeometryImportAnalysisType"]) == 0)
                    {
                        return GeometryAttachType.ThreeDimensional;
                    }
                    else if ((int)(obj["GeometryImportAnalysisType"]) == 1)
                    {
                        return GeometryAttachType.TwoDimensional;
                    }
                }
            }
            // Reached when there is no geometry source, the key is absent, or the value is neither
            // 0 nor 1.
            return GeometryAttachType.Unknown;
        }
    }
}
