// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class UIEvents
    {
        /// <summary>Raised when the selection of a view changes.</summary>
        public event EventHandler<FrameworkEventArgs> SelectionChanged;

        public void OnSelectionChanged(FrameworkEventArgs e) { if (SelectionChanged != null) SelectionChanged(this, e); }
    }
}
