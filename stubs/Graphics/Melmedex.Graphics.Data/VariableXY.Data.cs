// Stand-in of the host charting library (see README): written from part 017's calls.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    public partial class VariableXY
    {
        /// <summary>The axes of the chart the curve is drawn against (null: the chart's first ones).</summary>
        [Spec] public DataReference XAxis { get; set; }
        [Spec] public DataReference YAxis { get; set; }

        /// <summary>The curve's name in the legend (the name it is added to the chart with).</summary>
        [Spec] public string Label { get { return DisplayText; } set { DisplayText = value; } }

        /// <summary>Whether the curve is shown.</summary>
        [Spec] public bool Enabled { get; set; } = true;

        /// <summary>The curve's 1-based place among the chart's curves, the order they are drawn in.</summary>
        [Spec] public int RelativeOrder { get; set; }

        /// <summary>The data variables of the curve's x and y values (the same as XVariable and YVariable).</summary>
        public DataReference XData { get { return XVariable; } set { XVariable = value; } }
        public DataReference YData { get { return YVariable; } set { YVariable = value; } }
    }
}
