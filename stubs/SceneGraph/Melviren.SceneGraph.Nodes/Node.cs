// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Collections.Generic;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>A node of the scene tree and the nodes attached under it.</summary>
    public partial class Node
    {
        private readonly List<Node> children = new List<Node>();

        public Node() { Enabled = true; }

        public string Name { get; set; }
        public string Label { get; set; }
        public bool Enabled { get; set; }

        /// <summary>How many times the node was marked as changed.</summary>
        public int Version { get; private set; }

        public IEnumerable<Node> Children { get { return children; } }

        public void Attach(Node node) { if (!children.Contains(node)) children.Add(node); }

        public virtual void Detach(Node node) { children.Remove(node); }

        public virtual void Clear() { children.Clear(); }

        /// <summary>Marks the node as changed, so a view draws it again.</summary>
        public void Touch() { Version++; }
    }
}
