/*
 * Wraps each project state signal for a container in a write lock on that container. The signal is
 * raised while the lock is held, and the lock is released when the using block ends, even if the
 * signal throws. Modification, refresh, file refresh and output generation are covered. The output
 * overloads that take transfer types report partial generation instead of full generation. Only
 * the two SignalModified overloads and the untyped SignalOutputsGenerated write an Info trace
 * line.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;

namespace Melmedex.Meshing.Core
{
    internal static class StateSignaling
    {
        public static void SignalModified(IFullContext context, DataContainerReference Container)
        {
            // The context is cast to IWriteLockContainer; a context that does not implement it
            // fails here with InvalidCastException before anything is signaled.
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "SignalModified for " + Container.Name);
                context.Project.SignalModified(Container);
            }
        }
        public static void SignalModified(IFullContext context, DataContainerReference Container, SpecUsage changeType)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "SignalModified for " + Container.Name);
                context.Project.SignalModified(Container, changeType);
            }
        }
        public static void SignalRefreshed(IFullContext context, DataContainerReference Container)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
            }
        }
        public static void SignalFilesRefreshed(IFullContext context, DataContainerReference Container)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalFilesRefreshed(Container);
            }
        }
        /// <summary>
        /// The lock is taken only on Container, not on the containers listed in
        /// refreshedContainers.
        /// </summary>
        public static void SignalRefreshed(IFullContext context, DataContainerReference Container, IEnumerable<DataContainerReference> refreshedContainers)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container, refreshedContainers);
            }
        }
        /// <summary>
        /// Reports every output of the container as generated, with no transfer type filter.
        /// </summary>
        public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "SignalOutputsGenerated for " + Container.Name);
                context.Project.SignalOutputsGenerated(Container);
            }
        }
        public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container, string DataTransferType)
        {
            // A single transfer type becomes a one-element list, so calling with "X" is the same
            // as calling the list overload with a list holding only "X".
            List<String> DataTransferTypes = new List<String>(1);
            DataTransferTypes.Add(DataTransferType);
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsPartiallyGenerated(Container, DataTransferTypes);
            }
        }
        public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container, IEnumerable<String> DataTransferTypes)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsPartiallyGenerated(Container, DataTransferTypes);
            }
        }
    }
}
