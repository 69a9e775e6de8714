/*
 * Workflow task bound to a product. Its constructor registers control ports for chaining with
 * other tasks and a DataModel port on both data sides, and the task starts in the NeedUpdate
 * state.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Products;
using Melmedex.ACT.Core.XmlDataModel.Language;

namespace Melmedex.ACT.Core.Workflow
{
    [System.Serializable]
    public class ProductTask : Task
    {
        public string ProductName { get; set; }
        public List<Settings> Settings { get; set; }

        public ProductTask(Workflow workflow, string name)
            : base(workflow, name)
        {
            _inputs.Add("PreviousTask", new List<GraphNode>());
            _outputs.Add("NextTask", new List<GraphNode>());
            _inputData.Add("DataModel", new List<GraphNode>());
            _outputData.Add("DataModel", new List<GraphNode>());
            // Settings stays null until a caller assigns a list, so readers must handle null.
            Settings = null;
            State = GraphNodeState.NeedUpdate;
        }
    }
}
