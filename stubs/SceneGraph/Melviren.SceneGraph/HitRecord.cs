// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Nodes;

namespace Melviren.SceneGraph
{
    /// <summary>What a pick in a scene view hit: the node and, on a curve, the point.</summary>
    public partial class HitRecord
    {
        public HitRecord(Node node, HitPoint? position)
        {
            Node = node;
            Position = position;
        }

        public Node Node { get; private set; }
        public HitPoint? Position { get; private set; }
    }
}

namespace Melviren.SceneGraph
{
    /// <summary>A point of a curve in the chart's values.</summary>
    public struct HitPoint
    {
        public HitPoint(double x, double y) : this() { X = x; Y = y; }

        public double X { get; private set; }
        public double Y { get; private set; }
    }
}
