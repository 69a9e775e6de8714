// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Properties;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>A continuous chart axis; no range set means the range follows the data.</summary>
    public partial class AxisContinuous : Node
    {
        private static readonly Quantity<MinMax<double>> automatic = new Quantity<MinMax<double>>(new MinMax<double>(double.NegativeInfinity, double.PositiveInfinity), string.Empty);

        public AxisContinuous() { Range = automatic; }

        private readonly GridStyle grid = new GridStyle();

        public GridStyle Grid { get { return grid; } }
        public LogBase Logrithmic { get; set; }
        public Quantity<MinMax<double>> Range { get; set; }

        public void RangeReset() { Range = automatic; }
    }
}
