// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's property
// view shows the schematic cell's label when nothing is selected).
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    public partial class DataReferenceTableModel
    {
        /// <summary>The views showing the table read it again (its label and rows).</summary>
        public void Reload() { NotifyObservers(ViewModelEvent.UPDATE); }
    }
}
