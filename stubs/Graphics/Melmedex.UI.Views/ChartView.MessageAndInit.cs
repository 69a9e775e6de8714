// Stand-in of the host charting library (see README): the message the Engineering Data GUI (031) shows in place of
// the charts, written from its calls; it draws nothing.
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Views
{
    public partial class ChartView
    {
        public ChartView() { }

        /// <summary>A view of the host's "Charts" pane (the workpages that list it; see Melmedex.Graphics.Views.ChartView).</summary>
        public ChartView(string name) : base(name) { }

        /// <summary>The message shown in place of the charts, or null.</summary>
        public string Message { get; private set; }

        public void BeginInit() { }

        public void EndInit() { Refresh(); }

        public void DisplaySpecGraphMessage(string message, Color color, bool keepCharts)
        {
            Message = message;
        }
    }
}
