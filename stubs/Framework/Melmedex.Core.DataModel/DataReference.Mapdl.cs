// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        public T GetProperty<T>(IQueryContext context, string property)
        {
            return context.GetProperty<T>(this, property);
        }
    }
}
