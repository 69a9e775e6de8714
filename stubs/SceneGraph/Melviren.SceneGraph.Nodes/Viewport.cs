// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Nodes
{
    /// <summary>A region of the view holding the nodes drawn in it.</summary>
    public partial class Viewport : Node
    {
        private readonly NodeList<Node> children = new NodeList<Node>();

        public NodeList<Node> Children { get { return children; } }

        public void Attach(Node node) { children.Attach(node); }

        public void Clear() { children.Clear(); }
    }
}
