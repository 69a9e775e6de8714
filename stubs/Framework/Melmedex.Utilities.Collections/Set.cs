// Stand-in of the host framework (see README): a set of distinct items.
using System.Collections.Generic;

namespace Melmedex.Utilities.Collections
{
    public partial class Set<T> : HashSet<T>
    {
        public Set()
        {
        }

        public Set(IEnumerable<T> items)
            : base(items)
        {
        }

        public Set(T item)
        {
            Add(item);
        }

        public void AddMany(IEnumerable<T> items)
        {
            UnionWith(items);
        }
    }
}
