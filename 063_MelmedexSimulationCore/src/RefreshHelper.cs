/*
 * Checks and lookups used when a simulation component is refreshed from its upstream containers.
 * The two Verify methods visit upstream containers, gather the name of each one whose cell is in a
 * blocking state into a single message, and throw one AddinUserException listing them all. The
 * predicates read a refresh list and a dictionary of upstream containers keyed by upstream entity
 * type. GetAttachType works out whether geometry attaches as 2D or 3D. It reads a geometry or FE
 * setup source first, and falls back to entities held in the container itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core
{
    class RefreshHelper
    {
        /// <summary>
        /// Only non-simulation sources of the modified containers are checked. A null refresh list
        /// means every source is checked, while an empty list skips them all.
        /// </summary>
        public static void VerifyUpstreamContainerStatesValidForRefresh(IProtectedContext context, SourceContainerDictionary modifiedUpstreamContainers, ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh)
        {
            // Stays true until some checked container is found in the Failed state.
            bool noUpstreamsInRunFailedOrSimulationInProgress = true;
            string message = Message.Format("The following components need attention before proceeding:");
            DataSourceHelper helper = new DataSourceHelper(context);
            foreach (var connections in helper.GetNonSimulationSources(context, modifiedUpstreamContainers))
            {
                foreach (var upstreamContainerEntry in connections.Value)
                {
                    if (upstreamContainersToRefresh != null && !upstreamContainersToRefresh.Contains(upstreamContainerEntry))
                    {
                        continue;
                    }
                    // Only State.Failed blocks the refresh here; every other state passes.
                    State upstreamProviderCellState = StateHelper.GetCellState(context, upstreamContainerEntry);
                    if (upstreamProviderCellState == State.Failed)
                    {
                        // Each failing container adds one line, so failures named A and B give the
                        // heading, then "\nA", then "\nB".
                        message += "\n" + upstreamContainerEntry.Name;
                        noUpstreamsInRunFailedOrSimulationInProgress = false;
                    }
                }
            }

            if (!noUpstreamsInRunFailedOrSimulationInProgress)
            {
                // The throw comes only after all sources are visited, so the user sees every
                // failing component at once.
                throw new AddinUserException(message);
            }
        }

        /// <summary>
        /// Unlike the check above, this one visits every entry in the dictionary with no
        /// refresh-list filter and blocks on State.NeedsUpgrade.
        /// </summary>
        public static void VerifyUpstreamModelAssemblyContainerStatesValidForRefresh(IProtectedContext context, SourceContainerDictionary upstreamModelContainers)
        {
            bool noModelAssemblyIsExpired = true;
            string message = Message.Format("The following components need an update before proceeding:");
            foreach (var connections in upstreamModelContainers)
            {
                foreach (var upstreamContainerEntry in connections.Value)
                {
                    State upstreamProviderCellState = StateHelper.GetCellState(context, upstreamContainerEntry);
                    if (upstreamProviderCellState == State.NeedsUpgrade)
                    {
                        message += "\n" + upstreamContainerEntry.Name;
                        noModelAssemblyIsExpired = false;
                    }
                }
            }

            if (!noModelAssemblyIsExpired)
            {
                throw new AddinUserException(message);
            }

        }

        public static bool ContainerRefreshRequested(Connection c, ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh)
        {
            // A null list means every container is requested; an empty list requests none, because
            // Contains is then false.
            return (upstreamContainersToRefresh == null || upstreamContainersToRefresh.Contains(c.container));
        }

        public static bool ContainerInModifiedList(Connection c, SourceContainerDictionary modifiedUpstreamContainers)
        {
            string type = c.upstreamEntity.Type;
            // ContainsKey runs before the indexer, so a type with no entry returns false instead
            // of throwing.
            return (modifiedUpstreamContainers.ContainsKey(type) && modifiedUpstreamContainers[type].Contains(c.container));
        }

        public static bool RefreshAllUpstreamContainers(ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh)
        {
            // Here an empty list counts as "refresh all", the same as null.
            return upstreamContainersToRefresh == null || upstreamContainersToRefresh.Count == 0;
        }

        internal static GeometryAttachType GetAttachType(IProtectedContext context, DataContainerReference container)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference geometryEntity = null;
            var geometryContainer = helper.GetSourceContainer(container, "Melmedex.DesignModeler.Core.Addin:Geometry", false);

            // first check for and entity named "Geometry" of type in "Melmedex.DesignModeler.Core.Addin:Geometry"
            if (geometryContainer != null)
            {
                // When a geometry source exists, the FE setup source is not tried, even if the
                // geometry entity is missing.
                geometryEntity = helper.GetEntity(geometryContainer, "Geometry");
            }
            // then check for and entity named "FEMModel" in file of type in "Melmedex.FEModeler.Core.Addin:FEMSetup"
            else
            {
                geometryContainer = helper.GetSourceContainer(container, "Melmedex.FEModeler.Core.Addin:FEMSetup", false);
                if (geometryContainer != null)
                {
                    geometryEntity = helper.GetEntity(geometryContainer, "FEMModel") ;
                }
            }

            if (geometryEntity != null)
            {
                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> properties;
                // The read lock on the entity's container is held only while its properties are
                // copied out.
                using (context.ContainerReadLock(geometryEntity.Container))
                {
                    properties = context.Project.GetProperties(geometryEntity);
                }

                if (properties.ContainsKey("GeometryImportAnalysisType"))
                {
                    // A stored 0 maps to three-dimensional and 1 to two-dimensional; any other
                    // value, or a missing key, falls through to Unknown.
                    if ((int)properties["GeometryImportAnalysisType"] == 0)
                    {
                        return GeometryAttachType.ThreeDimensional;
                    }
                    else if ((int)properties["GeometryImportAnalysisType"] == 1 )
                    {
                        return GeometryAttachType.TwoDimensional;
                    }
                }
            }

            else
            {
                // FE-FE system
                DataReference DesignPortEntity =
                    context.GetDataReferencesByType(container, "MeshConversionOptionsEntity")
                           .TryFirst();

                // With no upstream geometry entity, a mesh conversion options entity in this
                // container supplies the attach type directly.
                if(DesignPortEntity != null)
                {
                    return context.GetProperty<GeometryAttachType>(DesignPortEntity, "GeometryImportAnalysisType");
                }

                var generalModelProperties =
                    context.GetDataReferencesByType(container, "GeneralModelAssemblyProperties")
                                    .TryFirst();

                // TryBind is given the result of TryFirst, which may be null when the container
                // holds no such entity.
                GeneralModelAssemblyProperties frontEndModelProperties =
                    context.TryBind<GeneralModelAssemblyProperties>(generalModelProperties);

                // The attach type is read from the bound object's AttachType reference only when
                // both the object and that reference are present.
                if (frontEndModelProperties != null && frontEndModelProperties.AttachType != null)
                    return context.GetProperty<GeometryAttachType>(frontEndModelProperties.AttachType, "AttachType");



            }

            // Reached when no source yields a recognised value.
            return GeometryAttachType.Unknown;

        }

    }
}
