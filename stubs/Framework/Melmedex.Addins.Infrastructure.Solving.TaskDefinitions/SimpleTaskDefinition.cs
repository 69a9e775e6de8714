// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>A job given as the files it takes and the files it gives back.</summary>
    public partial class SimpleTaskDefinition : TaskDefinitionBase
    {
        public SimpleTaskDefinition(SolverTask task, string name, IEnumerable<TaskFileInfo> inputs, IEnumerable<TaskFileInfo> outputs)
        {
            Name = name;
            Inputs = new List<TaskFileInfo>(inputs);
            Outputs = new List<TaskFileInfo>(outputs);
        }

        public string Name { get; private set; }
        public List<TaskFileInfo> Inputs { get; private set; }
        public List<TaskFileInfo> Outputs { get; private set; }
    }
}
