// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.Commands
{
    /// <summary>Context services the commands call on any context.</summary>
    public static partial class ContextExtensions
    {
        /// <summary>The data object bound to the type, or null where it is not one.</summary>
        public static T TryBind<T>(this IQueryContext context, DataReference reference) where T : class
        {
            return context.Project.TryBind<T>(reference);
        }

        public static T GetProperty<T>(this IQueryContext context, DataReference reference, string property)
        {
            using (context.ContainerReadLock(reference.Container))
            {
                return (T)context.Project.GetProperty(reference, property);
            }
        }

        public static void SetProperty(this IProtectedContext context, DataReference reference, string property, object value)
        {
            using (context.ContainerWriteLock(reference.Container))
            {
                context.Project.SetProperty(reference, property, value);
            }
        }

        /// <summary>Lets go of this thread's locks on the container until disposed, then takes them again.</summary>
        public static IDisposable SuspendContainerLock(this IReadLockContainer context, DataContainerReference container)
        {
            return new SuspendedLock(((IExecutionContext)context).Project.FindContainer(container));
        }

        /// <summary>The modified upstream containers of the container, by data type.</summary>
        public static ReadOnlyDictionary<string, List<DataContainerReference>> GetModifiedUpstreamContainers(this IQueryContext context, DataContainerReference container)
        {
            var modified = new Output<SourceContainerDictionary>();
            GetModifiedUpstreamContainersQuery.InvokeAndWait(context, container, modified);
            return new ReadOnlyDictionary<string, List<DataContainerReference>>(modified.Get());
        }

        private sealed class SuspendedLock : IDisposable
        {
            private readonly object held;
            private readonly int count;

            public SuspendedLock(object held)
            {
                this.held = held;
                while (held != null && Monitor.IsEntered(held))
                {
                    Monitor.Exit(held);
                    count++;
                }
            }

            public void Dispose()
            {
                for (int i = 0; i < count; i++) Monitor.Enter(held);
            }
        }
    }
}
