// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>The child nodes a node holds, in attach order.</summary>
    public partial class NodeList<T> : IEnumerable<T> where T : Node
    {
        private readonly List<T> items = new List<T>();

        public void Attach(T node) { if (!items.Contains(node)) items.Add(node); }

        public void Detach(T node) { items.Remove(node); }

        public void Clear() { items.Clear(); }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
