// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Melviren.SceneGraph.Core;

namespace Melviren.SceneGraph.Nodes
{
    public partial class Node : IEnumerable<Node>
    {
        /// <summary>The children, in attach order.</summary>
        public IEnumerator<Node> GetEnumerator() { return Children.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        private static long nextId;
        private static readonly Dictionary<long, Node> byId = new Dictionary<long, Node>();
        private ulong uniqueNodeId;
        private NodeModel model;

        /// <summary>The node's number, unique in the process.</summary>
        public ulong UniqueNodeId
        {
            get
            {
                if (uniqueNodeId == 0)
                {
                    uniqueNodeId = (ulong)Interlocked.Increment(ref nextId);
                    lock (byId) byId[(long)uniqueNodeId] = this;
                }
                return uniqueNodeId;
            }
        }

        /// <summary>The engine's side of the node.</summary>
        internal INode Model
        {
            get { return model ?? (model = new NodeModel(this)); }
        }

        /// <summary>The node an engine node stands for, null for an unknown one.</summary>
        internal static Node FromModel(INode model)
        {
            var own = model as NodeModel;
            if (own != null) return own.Node;
            if (model == null) return null;
            Node node;
            lock (byId) byId.TryGetValue(model.Id(), out node);
            // A node the graphics library made: built from its description.
            return node ?? FromDescription(model.Save());
        }

        private sealed class NodeModel : INode
        {
            public NodeModel(Node node) { Node = node; }
            public Node Node { get; private set; }
            public long Id() { return (long)Node.UniqueNodeId; }
            public string Save() { return Node.Describe(); }
            public void Load(string text) { Node.LoadDescription(text); }
        }
    }
}
