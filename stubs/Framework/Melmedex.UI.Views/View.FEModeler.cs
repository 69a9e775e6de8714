// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class View
    {
        private ViewModel model;

        /// <summary>What the view shows: a table view shows its table model.</summary>
        public ViewModel Model
        {
            get { return model ?? (this is TableView ? ((TableView)this).TableModel : null); }
            set { model = value; }
        }
    }
}
