// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melmedex.Core.Events;
using Melviren.SceneGraph.Nodes;

namespace Melviren.SceneGraph
{
    /// <summary>A node of a scene was changed in a view (an axis range, a curve's style); topic "SceneGraph".</summary>
    public partial class ModificationEvent : IEvent
    {
        public ModificationEvent(Node node) { Node = node; }

        public Node Node { get; private set; }
        public string Topic { get { return "SceneGraph"; } }
        public string Name { get { return "ModificationEvent"; } }
        public string Source { get { return "SceneGraph"; } }
        public object GetData(string key) { return key == "Node" ? Node : null; }
    }
}
