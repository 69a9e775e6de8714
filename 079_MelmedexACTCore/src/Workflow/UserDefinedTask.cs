/*
 * Workflow task with only control ports, a PreviousTask input and a NextTask output, and no data
 * ports. It starts in the NeedUpdate state.
 */
using Melmedex.ACT.Core.XmlDataModel.Language;
using System.Collections.Generic;

using Task = Melmedex.ACT.Core.Workflow.Task;

namespace Melmedex.ACT.Core.Workflow
{
    [System.Serializable]
    public class UserDefinedTask : Task
    {
        public UserDefinedTask(Workflow workflow, string name) : base(workflow, name)
        {
            _inputs.Add("PreviousTask", new List<GraphNode>());
            _outputs.Add("NextTask", new List<GraphNode>());
            State = GraphNodeState.NeedUpdate;
        }
    }

}
