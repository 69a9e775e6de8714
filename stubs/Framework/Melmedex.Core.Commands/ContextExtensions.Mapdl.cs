// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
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

        /// <summary>The modified upstream containers of the container, by data type.</summary>
        public static ReadOnlyDictionary<string, List<DataContainerReference>> GetModifiedUpstreamContainers(this IQueryContext context, DataContainerReference container)
        {
            return new ReadOnlyDictionary<string, List<DataContainerReference>>(ProjectSchematicHelper.GetModifiedUpstreamContainers(context, container));
        }
    }
}
