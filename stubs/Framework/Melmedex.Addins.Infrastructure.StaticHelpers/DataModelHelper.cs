// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>Reads and writes data object properties by name through the project, under the container's lock.</summary>
    public static partial class DataModelHelper
    {
        public static T GetProperty<T>(IQueryContext context, DataReference reference, string property)
        {
            using (context.ContainerReadLock(reference.Container))
            {
                return As<T>(context.Project.GetProperty(reference, property));
            }
        }

        public static void SetProperty(IProtectedContext context, DataReference reference, string property, object value)
        {
            using (context.ContainerWriteLock(reference.Container))
            {
                context.Project.SetProperty(reference, property, value);
            }
        }

        public static void SetProperty<T>(IProtectedContext context, DataReference reference, string property, T value)
        {
            SetProperty(context, reference, property, (object)value);
        }

        /// <summary>The data object bound to the interface, or null where there is none or it does not implement it.</summary>
        public static T TryBind<T>(IQueryContext context, DataReference reference) where T : class
        {
            if (reference == null)
                return null;
            using (context.ContainerReadLock(reference.Container))
            {
                return context.Project.Implements<T>(reference) ? context.Project.Bind<T>(reference) : null;
            }
        }
    }
}
