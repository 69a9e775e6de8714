// Stand-in of the scene-graph rendering library (see README): an in-memory node tree, nothing drawn.
using Melviren.SceneGraph.Nodes;

namespace Melviren.SceneGraph
{
    /// <summary>A node of a scene was changed in its view (an axis' range dragged, say).</summary>
    public partial class ModificationEvent : Melmedex.Core.Events.StandardEvent
    {
        public ModificationEvent(Node node)
        {
            Name = "SceneGraphModification";
            Node = node;
        }

        public Node Node { get; private set; }
    }
}
