using System;
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// This object describes a task group, or collection of tasks logically
    /// grouped together.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("Project")]
    public interface IWorkflowTaskGroup : IUserObject
    {
        /// <summary>
        /// Gets a reference to all IWorkflowTask derived interfaces which are contained within this group.
        /// </summary>
        [PublishedAttribute]
        IEnumerable<IWorkflowTask> Tasks { get; }
        /// <summary>
        /// Gets a reference to the internal, back-end API element of this object.
        /// </summary>
        [PublishedAttribute]
        Object InternalObject { get; }
    }
}
