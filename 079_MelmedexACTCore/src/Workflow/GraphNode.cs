/*
 * A workflow graph node with a name, a state and attributes, plus four maps of neighbouring nodes
 * keyed by slot name: control inputs and outputs, and data inputs and outputs. Data is a node that
 * wraps an arbitrary object; UserInputTaskExecutor reads data models out of such nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.Core.Workflow
{
    [Serializable]
    public class GraphNode
    {
        public GraphNode(string name)
        {
            Name = name;
            AttributeCollection = new AttributeCollection();
        }

        public string Name { get; private set; }

        public GraphNodeState State { get; set; }

        public AttributeCollection AttributeCollection { get; private set; }

        /// <summary>
        /// Moves the node to Completed from any state other than Completed or the enum's default
        /// value. A node still at its default value is left alone, and a second call changes
        /// nothing.
        /// </summary>
        public void Update()
        {
            if (State == GraphNodeState.Completed)
                return;

            if (State == default(GraphNodeState))
                return;

            State = GraphNodeState.Completed;
        }

        /// <summary>
        /// Only completed nodes are marked NeedUpdate; every other state stays as it is.
        /// </summary>
        public void Reset()
        {
            if (State == GraphNodeState.Completed)
                State = GraphNodeState.NeedUpdate;
        }

        protected Dictionary<string, List<GraphNode>> _inputs = new Dictionary<string, List<GraphNode>>();
        protected Dictionary<string, List<GraphNode>> _outputs = new Dictionary<string, List<GraphNode>>();

        /// <summary>
        /// The slot name must already be a key, since the dictionary indexer throws
        /// KeyNotFoundException for a missing one. The same node can be added twice under one name.
        /// </summary>
        public void AddInput(string name, GraphNode node)
        {
            _inputs[name].Add(node);
        }

        public void AddOutput(string name, GraphNode node)
        {
            _outputs[name].Add(node);
        }

        /// <summary>
        /// Flattens the map into one pair per node: {"in": [A, B], "x": [C]} gives (in, A), (in,
        /// B), (x, C). The query is lazy, so it reflects any additions made before it is
        /// enumerated.
        /// </summary>
        public IEnumerable<InOutNode> GetInputs()
        {
            return _inputs.SelectMany(kvp => kvp.Value, (kvp, input) => new InOutNode() { Name = kvp.Key, Node = input });
        }

        public IEnumerable<InOutNode> GetOutputs()
        {
            return _outputs.SelectMany(kvp => kvp.Value, (kvp, output) => new InOutNode() { Name = kvp.Key, Node = output });
        }

        /// <summary>
        /// Data links are kept apart from the control links above, with the same add and query
        /// rules.
        /// </summary>
        protected Dictionary<string, List<GraphNode>> _inputData = new Dictionary<string, List<GraphNode>>();
        protected Dictionary<string, List<GraphNode>> _outputData = new Dictionary<string, List<GraphNode>>();

        public void AddInputData(string name, GraphNode node)
        {
            _inputData[name].Add(node);
        }

        public void AddOutputData(string name, GraphNode node)
        {
            _outputData[name].Add(node);
        }

        public IEnumerable<InOutNode> GetInputsData()
        {
            return _inputData.SelectMany(kvp => kvp.Value, (kvp, input) => new InOutNode() { Name = kvp.Key, Node = input });
        }

        public IEnumerable<InOutNode> GetOutputsData()
        {
            return _outputData.SelectMany(kvp => kvp.Value, (kvp, output) => new InOutNode() { Name = kvp.Key, Node = output });
        }
    }

    [Serializable]
    public class Data : GraphNode
    {
        public Data(string name, object data) : base(name)
        {
            InnerData = data;
        }

        public object InnerData { get; private set; }
    }
}
