/*
 * Plain data holders for a graph of positioned, named nodes joined by styled links. No code here
 * keeps Nodes, Links, each node's OutLinks and InLinks, or its Graph reference in step, so callers
 * must update both ends themselves.
 */
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.UIPanels
{
    public class Graph
    {
        public readonly List<GraphNode> Nodes = new List<GraphNode>();
        public readonly List<Link> Links = new List<Link>();
    }

    public class Link
    {
        public GraphNode NodeA { get; set; }
        public GraphNode NodeB { get; set; }
        public string Style = "Default";
    }

    public class GraphNode
    {
        public Graph Graph { get; set; }

        public object Tag { get; set; }

        public string Name { get; set; }
        public int X { get; set; }
        public int Y { get; set; }

        public readonly List<Link> OutLinks = new List<Link>();
        public readonly List<Link> InLinks = new List<Link>();
    }

}
