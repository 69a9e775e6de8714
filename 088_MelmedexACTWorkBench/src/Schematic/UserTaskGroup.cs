using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.Core.UserObject;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ACT.Interfaces.DataModel;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// Contains information about a task group in wb.
    /// </summary>
    [Published]
    public class UserTaskGroup : UserEntity, IWorkflowTaskGroup
    {
        /// <summary>
        /// Creates the user object for a task group.
        /// </summary>
        /// <param name="entity">The wrapped task group.</param>
        public UserTaskGroup(TaskGroup entity)
            : base(entity)
        {
        }

        /// <summary>
        /// Used internally only; contains the task group entity.
        /// </summary>
        internal TaskGroup Entity
        {
            get
            {
                // Null when the wrapped entity is not a TaskGroup, and every accessor below then
                // throws.
                return base.Entity as TaskGroup;
            }
        }

        /// <summary>
        /// Gets the name of the task group.
        /// </summary>
        [Published]
        public string Name
        {
            get
            {
                return Entity.Name;
            }
        }

        /// <summary>
        /// Gets the task group's caption.
        /// </summary>
        [Published]
        public string Caption
        {
            get
            {
                return Entity.Caption;
            }
            set
            {
                Entity.Caption = value;
            }
        }

        /// <summary>
        /// Gets the category of the task group (as shown in the toolbox).
        /// </summary>
        [Published]
        public string Category
        {
            get
            {
                return Entity.Category;
            }
        }

        /// <summary>
        /// Gets the abbreviation of the task group.
        /// </summary>
        [Published]
        public string Abbreviation
        {
            get
            {
                return Entity.Abbreviation;
            }
        }


        /// <summary>
        /// Gets or sets the group header text.
        /// </summary>
        [Published]
        public string HeaderText
        {
            get
            {
                return Entity.HeaderText;
            }
            set
            {
                // Writes go through SetHeaderText rather than a property setter, unlike Caption.
                Entity.SetHeaderText(value);
            }
        }


        /// <summary>
        /// Gets whether this group is parametric.
        /// </summary>
        [Published]
        public bool IsParametricGroup
        {
            get
            {
                return Entity.IsParametricGroup;
            }
        }
        /// <summary>
        /// Gets the native object associated with the task group.
        /// </summary>
        [Published]
        public object InternalObject
        {
            get
            {
                return Entity.InternalObject;
            }
        }

        /// <summary>
        /// Gets the template that was used to instantiate this group.
        /// </summary>
        [Published]
        public object Template
        {
            get
            {
                // Null when the template's user entity is not a UserTaskGroupTemplate.
                return Entity.Template.UserEntity as UserTaskGroupTemplate;
            }
        }

        /// <summary>
        /// Gets the tasks in this group/workflow.
        /// </summary>
        [Published]
        public IEnumerable<object> Tasks
        {
            get
            {
                return Entity.GetTasks();
            }
        }

        /// <summary>
        /// Gets the tasks in this group/workflow.
        /// </summary>
        IEnumerable<IWorkflowTask> IWorkflowTaskGroup.Tasks
        {
            get
            {
                // Same task list as the public Tasks property, typed for the IWorkflowTaskGroup
                // interface.
                return Entity.GetTasks();
            }
        }
    }
}
