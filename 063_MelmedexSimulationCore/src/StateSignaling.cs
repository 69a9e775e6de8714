/*
 * Raises project state signals (modified, refreshed and outputs generated) inside a write lock on
 * the given container. The lock is held while the signal is raised and is released by the using
 * block even if the signal throws. The overloads differ only in the extra detail they pass on: a
 * change type, the containers that were refreshed, or one or more data transfer types. The
 * modified signals and the full outputs-generated signal also write an info trace naming the
 * container.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Helper methods that signal state changes of project containers while holding a container write lock.
    /// </summary>
    internal static class StateSignaling
    {
        public static void SignalModified(IFullContext context, DataContainerReference Container)
        {
            using (context.ContainerWriteLock(Container))
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "SignalModified for " + Container.Name);
                context.Project.SignalModified(Container);
            }
        }

        /// <summary>
        /// Same as the plain overload, except that changeType is passed through to the project with
        /// the signal.
        /// </summary>
        public static void SignalModified(IFullContext context, DataContainerReference Container, SpecUsage changeType)
        {
            using (context.ContainerWriteLock(Container))
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "SignalModified for " + Container.Name);
                context.Project.SignalModified(Container, changeType);
            }
        }

        /// <summary>
        /// Unlike the modified signals, the refreshed signals write no trace.
        /// </summary>
        public static void SignalRefreshed(IFullContext context, DataContainerReference Container)
        {
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
            }
        }

        /// <summary>
        /// The refreshed containers are passed on as given, while the lock is taken only on
        /// Container.
        /// </summary>
        public static void SignalRefreshed(IFullContext context, DataContainerReference Container, IEnumerable<DataContainerReference> refreshedContainers)
        {
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container, refreshedContainers);
            }
        }

        /// <summary>
        /// Reports all outputs of the container as generated, unlike the overloads below, which
        /// report a partial generation.
        /// </summary>
        public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container)
        {
            using (context.ContainerWriteLock(Container))
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "SignalOutputsGenerated for " + Container.Name);
                context.Project.SignalOutputsGenerated(Container);
            }
        }

        /// <summary>
        /// A single transfer type is sent as a partial generation, so naming one type does not mark
        /// all outputs as generated.
        /// </summary>
        public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container, string DataTransferType)
        {
            // The one-item list is built before the lock is taken, so the locked region holds only
            // the signal call.
            var dataTransferTypes = new List<string>(1);
            dataTransferTypes.Add(DataTransferType);
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsPartiallyGenerated(Container, dataTransferTypes);
            }
        }

        /// <summary>
        /// Passes the caller's sequence of transfer types to the project as given, as a partial
        /// generation, with no trace written.
        /// </summary>
        public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container, IEnumerable<string> DataTransferTypes)
        {
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsPartiallyGenerated(Container, DataTransferTypes);
            }
        }
    }
}
