// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public partial class Selection<T>
    {
        /// <summary>The selected objects, in the order they were selected.</summary>
        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
    }
}
