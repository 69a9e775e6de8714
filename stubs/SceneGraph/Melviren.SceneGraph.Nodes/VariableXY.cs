// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Components;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>A curve of a chart: its x and y data and how it is drawn.</summary>
    public partial class VariableXY : Node
    {
        public uint RelativeOrder { get; set; }
        public VariableData XData { get; set; }
        public VariableData YData { get; set; }
        public VariableRenderStyle Style { get; set; }
        public AxisPair Axes { get; set; }

        public override void Detach(Node node)
        {
            base.Detach(node);
            if (node == XData) XData = null;
            if (node == YData) YData = null;
        }
    }
}
