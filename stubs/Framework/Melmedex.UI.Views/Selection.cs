// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Views
{
    public partial class Selection<T>
    {
        public Selection(IEnumerable<T> items) { Items = items.ToList(); }
        public List<T> Items { get; private set; }
    }
}
