// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
namespace Melmedex.UI.Views
{
    public partial class TableView
    {
        public GridView GridView { get; } = new GridView();
    }
}
