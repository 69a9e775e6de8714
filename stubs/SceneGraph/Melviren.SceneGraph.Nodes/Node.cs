// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Nodes
{
    /// <summary>A node of the scene tree.</summary>
    public partial class Node
    {
        public string Name { get; set; }
    }
}
