// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>What a solver task keeps of its start in the component's container, for the results to be taken back.</summary>
    public abstract partial class PersistedTaskData : DataObject
    {
        protected PersistedTaskData(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>Data kept for the task, in the task's container.</summary>
        protected PersistedTaskData(string name, SolverTask task) : base(name, task.Container)
        {
            TaskName = task.Name;
        }

        /// <summary>The name of the task the data was kept for.</summary>
        public string TaskName { get; set; }
    }

    public abstract partial class SolverTask
    {
        /// <summary>The data kept for this task at its start, or null.</summary>
        public PersistedTaskData TryBindToPersistedTaskDataObject()
        {
            return Container.GetDataObjectsByType<PersistedTaskData>().LastOrDefault(d => d.TaskName == Name);
        }
    }
}
