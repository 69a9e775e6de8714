// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public partial class Selection<T> : UISelection<T>
    {
        public override IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
    }
}
