using System;
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// This object contains the base functionality describing a task within a
    /// workflow.  It inherits from UserObject, and has access to all of this
    /// object's properties.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("Project")]
    public interface IWorkflowTask : IUserObject
    {
        /// <summary>
        /// Gets a reference the parameter manager class.  This class
        /// describes and manages all parameter(s) contained in this object.
        /// </summary>
        IParameterManager ParameterManager { get; }

        /// <summary>
        /// Returns all output items from this object.
        /// </summary>
        /// <returns>A list containing all outputs contained in this object.</returns>
        IEnumerable<ITaskOutput> Outputs { get; }

        /// <summary>
        /// Returns a list of all input items to this object.
        /// </summary>
        /// <returns>A list containing all inputs contained in this object.</returns>
        IEnumerable<ITaskInput> Inputs { get; }

        /// <summary>
        /// Returns a list of all child objects contained in this object.
        /// </summary>
        /// <returns>A list containing all child objects contained in this object.</returns>
        IEnumerable<IUserObject> Children { get; }
        /// <summary>
        /// Gets a list of tasks which are dependent upon an IUserObject. These tasks do not
        /// NEED to be dependent upon any output object, but could be.
        /// </summary>
        [PublishedAttribute]
        IEnumerable<ITask> SourceTasks { get; }
        /// <summary>
        /// Gets a reference to the internal implementation of the task (back-end API object).
        /// </summary>
        [PublishedAttribute]
        Object InternalObject { get; }
        /// <summary>
        /// Gets a reference to the string-based task description.
        /// </summary>
        String Type { get; }
        /// <summary>
        /// Gets a reference to the task group interface which contains this object (task).
        /// </summary>
        IWorkflowTaskGroup TaskGroup { get; }
        /// <summary>
        /// Gets the coordinate of the task.
        /// </summary>
        String CellId { get; }
    }
}
