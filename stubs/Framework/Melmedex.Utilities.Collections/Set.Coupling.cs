// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities.Collections
{
    public partial class Set<T>
    {
        public IEnumerable<T> Items { get { return this; } }

        /// <summary>The items of this set that the other holds too.</summary>
        public Set<T> Intersection(Set<T> other)
        {
            return new Set<T>(this.Where(other.Contains));
        }

        public void RemoveMany(IEnumerable<T> items)
        {
            ExceptWith(items);
        }

        public T[] ToArray()
        {
            return Enumerable.ToArray(this);
        }
    }
}
