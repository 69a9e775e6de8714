// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI
{
    /// <summary>The selected objects of one type, in the order they were selected.</summary>
    public partial class UISelection<T> : List<T>
    {
        public UISelection(IEnumerable<T> items) : base(items) { }

        public List<T> Items { get { return this; } }
    }
}
