using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// The graph the legacy import builds over the analyses of a database: a node an analysis id, a
    /// directed edge from an analysis to one that is linked to it.
    /// </summary>
    public static class ImportLegacyDBHelper
    {
        public class Node<T>
        {
            public Node(T value)
            {
                Value = value;
                Neighbors = new NodeList<T>();
            }

            public T Value { get; private set; }

            /// <summary>The nodes this node links to.</summary>
            public NodeList<T> Neighbors { get; private set; }
        }

        public class GraphNode<T> : Node<T>
        {
            public GraphNode(T value) : base(value)
            {
            }
        }

        public class NodeList<T> : Collection<Node<T>>
        {
            public NodeList()
            {
            }

            /// <summary>A list holding the given nodes.</summary>
            public NodeList(IList<Node<T>> nodes) : base(new List<Node<T>>(nodes))
            {
            }

            public Node<T> FindByValue(T value)
            {
                return this.FirstOrDefault(n => Equals(n.Value, value));
            }

            public NodeList<T> Clone()
            {
                var clone = new NodeList<T>();
                foreach (Node<T> node in this)
                    clone.Add(node);
                return clone;
            }
        }

        public class Graph<T>
        {
            public Graph()
            {
                Nodes = new NodeList<T>();
            }

            public NodeList<T> Nodes { get; private set; }

            public void AddNode(T value)
            {
                Nodes.Add(new GraphNode<T>(value));
            }

            public bool Contains(T value)
            {
                return Nodes.FindByValue(value) != null;
            }

            /// <summary>Adds the edge between two nodes already in the graph; an unknown end adds none.</summary>
            public void AddDirectedEdge(T from, T to)
            {
                var fromNode = Nodes.FindByValue(from) as GraphNode<T>;
                Node<T> toNode = Nodes.FindByValue(to);
                if (fromNode != null && toNode != null)
                    fromNode.Neighbors.Add(toNode);
            }
        }
    }
}
