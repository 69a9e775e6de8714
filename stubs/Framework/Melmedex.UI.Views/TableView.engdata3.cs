// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    public partial class TableView
    {
        public Melmedex.UI.Toolkit.GridView GridView { get; } = new Melmedex.UI.Toolkit.GridView();
    }
}
