// Stand-in of the host charting library (see README): written from the EngineeringData chart controller.
using Melmedex.Graphics.Model;

namespace Melmedex.UI.Views
{
    /// <summary>A view that shows a graphics model's charts; it draws nothing.</summary>
    public partial class ChartView : View
    {
        public IGraphicsModel Model { get; set; }

        /// <summary>Set when the shown charts must be redrawn.</summary>
        public bool Dirty { get; set; }

        public void Refresh() { Dirty = true; }
    }
}
