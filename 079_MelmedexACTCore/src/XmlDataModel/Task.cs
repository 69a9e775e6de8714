using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
    using System.ComponentModel;

    /// <summary>
    /// The container for the task element. Its constructor starts with an empty list, so code
    /// reading it never has to check for null.
    /// </summary>
    [XmlTag("tasks")]
    public class Tasks : Tag
    {
        [XmlChildrenTags(typeof(Task))]
        public List<Task> TaskDefinitions { get; set; }

        /// <summary>
        /// Holds the owning object, so the container can reach back to the element that contains
        /// it.
        /// </summary>
        [XmlParentPropertyInfo()]
        public object Parent { get; set; }

        public Tasks()
        {
            this.TaskDefinitions = new List<Task>();
        }
    }

    /// <summary>
    /// A project task definition. Callbacks it leaves undefined stay null.
    /// </summary>
    [SimEntity("task", Public = true, Description = "Definition of a process encapsulation.")]
    [PublishedApplication("Project")]
    public class Task : SimEntity
    {
        /// <summary>
        /// Gets or sets the on initialize.
        /// </summary>
        /// <remarks>
        /// An object/task instance is notified it has been initialize.
        /// </remarks>
        /// <value>
        /// The on initialize.
        /// </value>
        [XmlTagCallback("oninitialize", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnInitialize { get; set; }

        /// <summary>
        /// Gets or sets the on load.
        /// </summary>
        /// <remarks>
        /// An object/task instance is notified a load request has been issued by Melmedex.Project.Server.exe.
        /// </remarks>
        /// <value>
        /// The on load.
        /// </value>
        [XmlTagCallback("onload", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnLoad { get; set; }

        /// <summary>
        /// Gets or sets the on update.
        /// </summary>
        /// <remarks>
        /// An object/task instance is notified a update request has been issued by Melmedex.Project.Server.exe.
        /// </remarks>
        /// <value>
        /// The on update.
        /// </value>
        [XmlTagCallback("onupdate", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnUpdate { get; set; }

        /// <summary>
        /// Gets or sets the on refresh.
        /// </summary>
        /// <remarks>
        /// An object/task instance is notified a refresh request has been issued by Melmedex.Project.Server.exe.
        /// </remarks>
        /// <value>
        /// The on refresh.
        /// </value>
        [XmlTagCallback("onrefresh", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnRefresh { get; set; }

        /// <summary>
        /// Gets or sets the on reset.
        /// </summary>
        /// <remarks>
        /// An object/task instance is notified a reset request has been issued by Melmedex.Project.Server.exe.
        /// </remarks>
        /// <value>
        /// The on reset.
        /// </value>
        [XmlTagCallback("onreset", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnReset { get; set; }

        /// <summary>
        /// Gets or sets the on edit.
        /// </summary>
        /// <remarks>
        /// An object/task instance is notified the launch of Melmedex.Wizard.exe.
        /// </remarks>
        /// <value>
        /// The on edit.
        /// </value>
        [XmlTagCallback("onedit", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnEdit { get; set; }

        /// <summary>
        /// Gets or sets the on status.
        /// </summary>
        /// <remarks>
        /// An object/task instance is asked Melmedex.Project.Server.exe what is its present status and the associated icon to display in the project tree.
        /// </remarks>
        /// <value>
        /// The on status.
        /// </value>
        [XmlTagCallback("onstatus", CallbackType = typeof(FuncCallback<IUserObject, object>))]
        public Callback OnStatus { get; set; }

        /// <summary>
        /// Gets or sets the on report.
        /// </summary>
        /// <remarks>
        /// An object instance is asked by Melmedex.Project.Server.exe to return a HTML report which will be displayed in a view or some output.
        /// </remarks>
        /// <value>
        /// The on report.
        /// </value>
        [XmlTagCallback("onreport", CallbackType = typeof(ActionCallback<IUserObject, object>))]
        public Callback OnReport { get; set; }

        /// <summary>
        /// Gets or sets the on delete.
        /// </summary>
        /// <value>
        /// The on delete.
        /// </value>
        [XmlTagCallback("ondelete", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnDelete { get; set; }

        #region New callbacks

        /// <summary>
        /// Unlike the other task callbacks, this one returns a bool telling whether the task
        /// accepts the given data.
        /// </summary>
        [XmlTagCallback("canconsumedata", CallbackType = typeof(FuncCallback<object, IUserObject, bool>))]
        public Callback CanConsumeData { get; set; }

        /// <summary>
        /// Generic transfer is on unless the attribute sets it to false.
        /// </summary>
        [XmlAttribute("enableGenericTransfer", Mandatory = false, DefaultValue = true)]
        public bool EnableGenericTransfer { get; set; }

        #endregion
        [XmlChildrenTags(typeof(ContextMenus))]
        public List<ContextMenus> ContextMenuEntries { get; set; }

        [XmlChildrenTags(typeof(Inputs))]
        public List<Inputs> Inputs { get; set; }

        [XmlChildrenTags(typeof(Outputs))]
        public List<Outputs> Outputs { get; set; }

        /// <summary>
        /// Gets or sets a parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        [XmlChildrenTags(typeof(Parameters))]
        public List<Parameters> Parameters { get; set; }

        /// <summary>
        /// At most one RsmJob element is accepted. It is still stored as a list so it fits the
        /// children-tag mapping.
        /// </summary>
        [XmlChildrenTags(typeof(RsmJob), MaxOccurence = 1)]
        public List<RsmJob> RsmJob { get; set; }

        /// <summary>
        /// Every child list starts empty rather than null, so a task with no child elements can be
        /// iterated without checks.
        /// </summary>
        public Task()
        {
            this.Parameters = new List<Parameters>();
            this.ContextMenuEntries = new List<ContextMenus>();
            this.RsmJob = new List<RsmJob>();
            this.Inputs = new List<Inputs>();
            this.Outputs = new List<Outputs>();
        }
    }
}
