/*
 * Workflow task that refers to a panel by name. It has control ports for chaining and a DataModel
 * port on both the input and output data sides.
 */
using Melmedex.ACT.Core.XmlDataModel.Language;
using System.Collections.Generic;

using Task = Melmedex.ACT.Core.Workflow.Task;

namespace Melmedex.ACT.Core.Workflow
{
    [System.Serializable]
    public class UserInputTask : Task
    {
        public string PanelName { get; set; }

        public UserInputTask(Workflow workflow, string name) : base(workflow, name)
        {
            _inputs.Add("PreviousTask", new List<GraphNode>());
            _outputs.Add("NextTask", new List<GraphNode>());
            _inputData.Add("DataModel", new List<GraphNode>());
            _outputData.Add("DataModel", new List<GraphNode>());
            // Starts Undefined rather than NeedUpdate, and unlike the product and user-defined
            // tasks it is flagged as blocking.
            State = GraphNodeState.Undefined;
            IsBlockingTask = true;
        }
    }
}
