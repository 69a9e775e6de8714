// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Nodes
{
    /// <summary>Creates nodes.</summary>
    public partial class NodeFactory
    {
        public T Create<T>() where T : Node, new() { return new T(); }
    }
}
