// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>True while the project still holds the data object.</summary>
        public bool IsAlive { get { return Melmedex.Core.Framework.Session.Current.Project.TryBind<object>(this) != null; } }

        public T GetProperty<T>(IQueryContext context, string property)
        {
            return context.GetProperty<T>(this, property);
        }
    }
}
