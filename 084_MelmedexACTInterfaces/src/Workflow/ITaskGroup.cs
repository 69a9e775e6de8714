using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// TaskGroup.
    /// </summary>
    [PublishedAttribute]
    public interface ITaskGroup
    {
        /// <summary>
        /// Gets Id.
        /// </summary>
         [PublishedAttribute]
        string TaskGroupId { get; }
        /// <summary>
        /// Gets Name.
        /// </summary>
        [PublishedAttribute]
        string Name { get; }
        /// <summary>
        /// Caption
        /// </summary>
        [PublishedAttribute]
        string Caption { get; set; }
        /// <summary>
        /// Task list
        /// </summary>
        [PublishedAttribute]
        IList<ITask> Tasks { get; }
        /// <summary>
        /// Gets internal TaskGroup object (<see cref="IWorkflowTaskGroup"/>)
        /// </summary>
        [PublishedAttribute]
        object InternalObject { get; }
    }
}
