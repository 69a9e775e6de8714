// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    public partial class SimpleTaskDefinition
    {
        /// <summary>A job with files kept in step with the project while it runs.</summary>
        public SimpleTaskDefinition(SolverTask task, string name, IEnumerable<TaskFileInfo> inputs, IEnumerable<TaskFileInfo> outputs, IEnumerable<TaskFileInfo> synchronized)
            : this(task, name, inputs, outputs)
        {
            Synchronized = new List<TaskFileInfo>(synchronized);
        }

        public List<TaskFileInfo> Synchronized { get; private set; }
    }
}
