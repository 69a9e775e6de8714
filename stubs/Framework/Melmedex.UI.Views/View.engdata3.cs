// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
namespace Melmedex.UI.Views
{
    public partial class View
    {
        /// <summary>The title a view shows when it has nothing to show.</summary>
        public static readonly string NoData = "No Data";
    }
}
