// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
namespace Melmedex.UI.Views
{
    public abstract partial class TableModel
    {
        /// <summary>A selected cell of the table, as the view shows it.</summary>
        public partial class Coordinate
        {
            public int ViewRowIndex { get; set; }
            public int ViewColumnIndex { get; set; }
        }
    }
}
