// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    /// <summary>A selection is the sequence of its items.</summary>
    public partial class Selection<T> : IEnumerable<T>
    {
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
