// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Components;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>A chart legend and its entries.</summary>
    public partial class Legend : Node
    {
        private readonly NodeList<ChartLegendEntry> entries = new NodeList<ChartLegendEntry>();

        public Orientation Orientation { get; set; }
        public NodeList<ChartLegendEntry> Entries { get { return entries; } }
    }
}
