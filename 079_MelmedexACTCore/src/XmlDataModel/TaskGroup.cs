using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// The container for taskgroup elements. Groups starts empty so it is never null.
    /// </summary>
    [XmlTag("taskgroups")]
    public class TaskGroups : Tag
    {
        [XmlChildrenTags(typeof(TaskGroup))]
        public List<TaskGroup> Groups
        {
            get;
            set;
        }

        [XmlParentPropertyInfo()]
        public object Parent { get; set; }

        public TaskGroups()
        {
            this.Groups = new List<TaskGroup>();
        }
    }

    /// <summary>
    /// A named collection of tasks. It refers to its members by name through includetask and
    /// includegroup elements.
    /// </summary>
    [PublishedApplication("Project")]
    [SimEntity("taskgroup", Public = true, Description="Definition of a collection of tasks.")]
    public class TaskGroup : SimEntity
    {
        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        [XmlAttribute("category")]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the abbreviation.
        /// </summary>
        /// <value>
        /// The abbreviation.
        /// </value>
        [XmlAttribute("abbreviation", Mandatory = true)]
        public string Abbreviation { get; set; }

        /// <summary>
        /// When the attribute is absent the group is not parametric.
        /// </summary>
        [XmlAttribute("isparametricgroup", DefaultValue = false)]
        public bool IsParametricGroup { get; set; }

        [XmlAttribute("headertext")]
        public string HeaderText { get; set; }

        /// <summary>
        /// Includes refer to task definitions by name and do not hold the task itself.
        /// </summary>
        [XmlChildrenTags(typeof(IncludeTask))]
        public List<IncludeTask> Tasks { get; set; }

        [XmlChildrenTags(typeof(IncludeGroup))]
        public List<IncludeGroup> Groups { get; set; }

        /// <summary>
        /// Both include lists start empty, so a group with no children still iterates without
        /// checks.
        /// </summary>
        public TaskGroup()
        {
            this.Tasks = new List<IncludeTask>();
            this.Groups = new List<IncludeGroup>();
        }
    }

    /// <summary>
    /// The shared base of includetask and includegroup. It carries no XmlTag of its own, so it
    /// never appears as an element.
    /// </summary>
    public class IncludeTag : Tag
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        [XmlAttribute("caption")]
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IncludeTag"/> is external.
        /// </summary>
        /// <value>
        /// <c>true</c> if external; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("external", Mandatory = false, DefaultValue = false)]
        public bool External { get; set; }
    }

    /// <summary>
    /// Refers to a task by its name.
    /// </summary>
    [XmlTag("includetask")]
    public class IncludeTask : IncludeTag
    {
    }

    /// <summary>
    /// Refers to a nested task group by its name.
    /// </summary>
    [XmlTag("includegroup")]
    public class IncludeGroup : IncludeTag
    {
    }
}
