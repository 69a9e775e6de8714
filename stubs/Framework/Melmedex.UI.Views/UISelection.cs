// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Views
{
    /// <summary>The items selected in a view, of one type.</summary>
    public partial class UISelection<T> : IEnumerable<T>
    {
        public UISelection(IEnumerable<T> items) { Items = items.ToList(); }

        public IList<T> Items { get; private set; }

        public static implicit operator UISelection<T>(Selection<T> selection) { return new UISelection<T>(selection.Items); }

        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
