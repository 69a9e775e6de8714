// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.UI
{
    /// <summary>What is selected in a view, item by item.</summary>
    public abstract partial class UISelection<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
