// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Core;

namespace Melviren.SceneGraph.Nodes
{
    public partial class NodeFactory
    {
        public T Create<T>(string name) where T : Node, new() { return new T { Name = name }; }

        /// <summary>A new node attached under the parent.</summary>
        public T Create<T>(Node parent) where T : Node, new()
        {
            var node = new T();
            parent.Attach(node);
            return node;
        }

        /// <summary>The node an engine node stands for.</summary>
        public Node Create(INode model) { return Node.FromModel(model); }
    }
}
