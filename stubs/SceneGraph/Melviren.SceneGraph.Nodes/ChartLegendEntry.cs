// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Nodes
{
    /// <summary>One entry of a legend: a label and the style of its curve.</summary>
    public partial class ChartLegendEntry : Node
    {
        public VariableRenderStyle Style { get; set; }
    }
}
