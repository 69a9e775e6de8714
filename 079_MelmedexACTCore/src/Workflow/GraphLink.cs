/*
 * Data types for workflow graph edges. A GraphLink joins two GraphNodes, keeps a name beside each
 * of them, and carries its own attribute collection. InOutNode pairs a slot name with a node, as
 * returned by GraphNode's input and output queries.
 */
using System;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.Core.Workflow
{
    [Serializable]
    public class GraphLink
    {
        protected Workflow _workflow;

        /// <summary>
        /// Every property is set here and has a private setter, so a link cannot be re-pointed
        /// after construction.
        /// </summary>
        public GraphLink(Workflow workflow, string name, GraphNode node1, string node1Name, GraphNode node2, string node2Name)
        {
            _workflow = workflow;
            Name = name;
            Node1 = node1;
            Node1Name = node1Name;
            Node2 = node2;
            Node2Name = node2Name;

            AttributeCollection = new AttributeCollection();
        }

        public string Name { get; private set; }

        public GraphNode Node1 { get; private set; }

        public string Node1Name { get; private set; }

        public GraphNode Node2 { get; private set; }

        public string Node2Name { get; private set; }

        public AttributeCollection AttributeCollection { get; private set; }
    }

    [Serializable]
    public class InOutNode
    {
        public string Name { get; set; }
        public GraphNode Node { get; set; }
    }
}
