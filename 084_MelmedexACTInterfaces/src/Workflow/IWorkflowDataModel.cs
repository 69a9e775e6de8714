using System;
using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;

namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// This interface provides access to all project-wide items.
    /// </summary>
    [PublishedAttribute]
    public interface IWorkflowDataModel
    {
        /// <summary>
        /// Return the list of all tasks in the project.
        /// </summary>
        [PublishedAttribute]
        IList<ITask> Tasks
        {
            // Read-only accessor; the list covers every task in the project, and callers needing
            // one task should use the lookups below rather than scanning.
            get;
        }
        /// <summary>
        /// Return the task matching the task name.
        /// </summary>
        /// <param name="taskName">Task name.</param>
        /// <returns>The first matching task. Null if not found.</returns>
        ITask GetTaskByName(string taskName);
        /// <summary>
        /// Return the task based on the task coordinate.
        /// </summary>
        /// <param name="coordinate">Coordinate B3.</param>
        [PublishedAttribute]
        ITask GetTaskByCoordinate(String coordinate);
        /// <summary>
        /// Return the task based on the task id.
        /// </summary>
        /// <param name="taskId">Task Id.</param>
        /// <returns>The task with the corresponding task id. Null if not found.</returns>
        [PublishedAttribute]
        ITask GetTaskById(string taskId);
        /// <summary>
        /// Return the list of task groups in the project.
        /// </summary>
        [PublishedAttribute]
        IList<ITaskGroup> TaskGroups
        {
            // Read-only accessor covering every task group in the project; each group's own Tasks
            // list holds its members.
            get;
        }
        /// <summary>
        /// Return the task group matching the task group id.
        /// </summary>
        /// <param name="taskGroupId">Task group id.</param>
        /// <returns>The task group that has the corresponding task group id. Null if not found.</returns>
        [PublishedAttribute]
        ITaskGroup GetTaskGroupById(string taskGroupId);
        /// <summary>
        /// Return the task group matching the directory name.
        /// </summary>
        /// <param name="directoryName">A directory name.</param>
        /// <returns>The task group corresponding to the directory name. Null if not found.</returns>
        [PublishedAttribute]
        ITaskGroup GetTaskGroupByDirectoryName(string directoryName);
        /// <summary>
        /// Return the task group based on the task group name.
        /// </summary>
        /// <param name="taskGroupName">Task group name.</param>
        /// <returns>Task group, null if not found.</returns>
        ITaskGroup GetTaskGroupByName(String taskGroupName);
    }
}
