/*
 * Static helpers that coupling commands use to reach related containers and data objects through
 * project schematic queries on the current context. GetOtherCouplingContainer moves from a
 * coupling container to its first system, then to a named component of that system, then to that
 * component's container. GetSolutionContainer reuses it with "Solution" for participant connection
 * objects. WarnIfSystemsForUpstreamContainersHaveSameName gathers the system display names of
 * every upstream source container and warns once per repeated name. GetCouplingDataObject reads a
 * typed data object from a container through the current command context's project and throws if
 * more than one matches.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.MultiphysicsCoupling.Core;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class CommandUtilities
    {
        /// <summary>
        /// Returns the container that is associate with a component with the given ComponentName.
        /// </summary>
        public static DataContainerReference GetOtherCouplingContainer(DataContainerReference couplingContainer, string otherComponentName)
        {
            // Only the first system is considered. A container with no system gives null here
            // instead of an exception.
            DataReference firstSystem = Addin.GetFirstSystemForContainer(couplingContainer);

            if (firstSystem == null)
            {
                return null;
            }

            // The component is found by name within that system, for example "Setup" or
            // "Solution", and then mapped to the container that holds it.
            DataReference otherComponent = GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, firstSystem, otherComponentName);
            DataContainerReference providerContainer = GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, otherComponent);

            return providerContainer;
        }

        /// <summary>
        /// Publishes a warning if two upstream container systems for the given coupling container have the same name
        /// </summary>
        internal static void WarnIfSystemsForUpstreamContainersHaveSameName(DataContainerReference container)
        {
            // combination records every display name seen so far, and intersection records names
            // seen again. For example, upstream systems named A, B and A give combination {A, B}
            // and intersection {A}, which produces one warning for A.
            Set<string> intersection = new Set<string>();
            Set<string> combination = new Set<string>();
            // Only the lists of containers are used; the dictionary keys are ignored.
            SourceContainerDictionary upstreamContainers = GetSourcesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);
            foreach(List<DataContainerReference> containerList in upstreamContainers.Values)
            {
                foreach(DataContainerReference containerRef in containerList)
                {
                    // A container can report several systems, and each of their display texts
                    // counts as a separate occurrence.
                    foreach(string displayText in Addin.GetDisplayTextOfSystemsForContainer(containerRef))
                    {
                        if (combination.Contains(displayText))
                        {
                            intersection.Add(displayText);
                        }
                        else
                        {
                            combination.Add(displayText);
                        }
                    }
                }
            }

            if (intersection.Count != 0)
            {
                // The warning names the coupling container's first system. If that name is missing
                // or empty, no warning is published even when duplicates were found.
                string couplingSystemName = ListOperations.TryFirst<string>(Addin.GetDisplayTextOfSystemsForContainer(container));
                if (!string.IsNullOrEmpty(couplingSystemName))
                {
                    foreach (string name in intersection.Items)
                    {
                        ErrorHelper.PublishWarningMessage(Message.Format("Two or more coupling participant systems named {0} are connected to the Multiphysics system named {1}.  To avoid confusion, please ensure that all coupling participants have unique names.", name, couplingSystemName));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the solution container associated with the specified DataContainerReference's CouplingConnectionsManager.
        /// </summary>
        internal static DataContainerReference GetSolutionContainer(CouplingConnectionsDataObject couplingConnectionsManager)
        {
            if (couplingConnectionsManager == null)
            {
                throw new ArgumentNullException(nameof(couplingConnectionsManager));
            }

            // A participant connections object gets its solution container through the "Solution"
            // component of the same system. Any other connections object returns its own
            // container.
            if (couplingConnectionsManager is ParticipantConnectionsDataObject)
            {
                return GetOtherCouplingContainer(couplingConnectionsManager.Container.ContainerReference, "Solution");
            }
            else
            {
                return couplingConnectionsManager.Container.ContainerReference;
            }
        }

        /// <summary>
        /// Returns the ParticipantConnectionsDataObject associated with the specified input connection's upstream provider container
        /// </summary>
        internal static ParticipantConnectionsDataObject GetParticipantConnectionsDataObject(ContainerInputConnection inputConnection)
        {
            if (inputConnection == null)
            {
                throw new ArgumentNullException(nameof(inputConnection));
            }

            // The data object is read from the container upstream of the connection, not from the
            // container receiving it.
            return GetCouplingDataObject<ParticipantConnectionsDataObject>(inputConnection.UpstreamProviderDataContainer);
        }

        private static T GetCouplingDataObject<T>(DataContainerReference containerReference) where T : DataObject
        {
            if (containerReference == null)
            {
                throw new ArgumentNullException(nameof(containerReference));
            }
            // The container is read through CurrentContext.AsCommandContext, so this needs an
            // active command context.
            DataObjectContainer dataObjectContainer = CurrentContext.AsCommandContext.Project.GetContainerObject(containerReference, SCConstants.MagicKey) as DataObjectContainer;
            IEnumerable<T> dataObjectList = dataObjectContainer.GetDataObjectsByType<T>();

            // Counting before taking the first match means two or more matches throw instead of
            // one being picked silently.
            if (ListOperations.Count<T>(dataObjectList) > 1)
            {
                throw new InvalidOperationException("Expected at most 1 DataObject");
            }

            return ListOperations.First<T>(dataObjectList);
        }
    }
}
