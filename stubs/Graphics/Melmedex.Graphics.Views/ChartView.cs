// Stand-in of the host charting library (see README): the view of the host's "Charts" pane, as the DesignXplorer GUI
// (018) names it; the Engineering Data parts (030, 031) take it as the chart view it is. It draws nothing.
using Melmedex.UI.Views;

namespace Melmedex.Graphics.Views
{
    [RegisterView("Charts", ViewCategory.Output)]
    public class ChartView : Melmedex.UI.Views.ChartView
    {
        public ChartView() { }

        public ChartView(string name) : base(name) { }
    }
}
