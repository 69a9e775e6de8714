// Stand-in of the host framework (see README): a set of distinct items, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities.Collections
{
    /// <summary>A set of items, equal by their Equals.</summary>
    public partial class Set<T> : HashSet<T>
    {
        public Set() { }

        public Set(IEnumerable<T> items) : base(items) { }

        public Set(T item)
        {
            Add(item);
        }

        public void AddMany(IEnumerable<T> items)
        {
            UnionWith(items);
        }

        /// <summary>The items of this set that the other lacks.</summary>
        public Set<T> Difference(Set<T> other)
        {
            return new Set<T>(this.Where(item => !other.Contains(item)));
        }
    }
}
