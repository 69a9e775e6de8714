using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// A project workflow that holds task and task group containers plus lifecycle hooks.
    /// </summary>
    [PublishedApplication("Project")]
    [XmlTag("Workflow", Description="Definition of a workflow.")]
    public class Workflow : SimEntity
    {
        /// <summary>
        /// Gets or Sets the list of context this object support.
        /// </summary>
        /// <remarks>
        /// This is deprecated. A object present normally in each context.
        /// </remarks>
        /// <value>
        /// The contexts.
        /// </value>
        [XmlAttribute("context", Mandatory=true, MultipleValue=true)]
        public string[] Contexts { get; set; }

        /// <summary>
        /// Gets or sets the tasks.
        /// </summary>
        /// <remarks>
        /// The tasks defined for this object.
        /// </remarks>
        /// <value>
        /// The tasks.
        /// </value>
        [XmlChildrenTags(typeof(Tasks))]
        public Tasks Tasks
        {
            // Only a single tasks container is kept here, and it stays null when the element is
            // absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the task groups.
        /// </summary>
        /// <value>
        /// The task groups.
        /// </value>
        [XmlChildrenTags(typeof(TaskGroups))]
        public TaskGroups TaskGroups
        {
            // Only a single taskgroups container is kept here, and it stays null when the element
            // is absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before a change of the design point of the object/task instance, asks to save the working state by the object/task instance.
        /// </summary>
        /// <value>
        /// The on before design point changed.
        /// </value>
        [XmlTagCallback("onbeforedesignpointchanged", CallbackType = typeof(ActionCallback))]
        public Callback OnBeforeDesignPointChanged { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after a change of the design point of the object/task instance, asks to load a working state by the object/task instance.
        /// </summary>
        /// <value>
        /// The on after design point changed.
        /// </value>
        [XmlTagCallback("onafterdesignpointchanged", CallbackType = typeof(ActionCallback))]
        public Callback OnAfterDesignPointChanged { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before resetting a task instance.
        /// </summary>
        /// <value>
        /// The on before task reset.
        /// </value>
        [XmlTagCallback("onbeforetaskreset", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskReset { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after resetting a task instance.
        /// </summary>
        /// <value>
        /// The on after task reset.
        /// </value>
        [XmlTagCallback("onaftertaskreset", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnAfterTaskReset { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before refreshing a task instance.
        /// </summary>
        /// <value>
        /// The on before task refresh.
        /// </value>
        [XmlTagCallback("onbeforetaskrefresh", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskRefresh { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after refreshing a task instance.
        /// </summary>
        /// <value>
        /// The on after task refresh.
        /// </value>
        [XmlTagCallback("onaftertaskrefresh", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnAfterTaskRefresh { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before updating a task instance.
        /// </summary>
        /// <value>
        /// The on before task update.
        /// </value>
        [XmlTagCallback("onbeforetaskupdate", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskUpdate { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after updating a task instance.
        /// </summary>
        /// <value>
        /// The on after task update.
        /// </value>
        [XmlTagCallback("onaftertaskupdate", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnAfterTaskUpdate { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before a duplication of a task instance.
        /// </summary>
        /// <value>
        /// The on before task duplicate.
        /// </value>
        [XmlTagCallback("onbeforetaskduplicate", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskDuplicate { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after a duplication of a task instance.
        /// </summary>
        /// <value>
        /// The on after task duplicate.
        /// </value>
        [XmlTagCallback("onaftertaskduplicate", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnAfterTaskDuplicate { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before a change on the input sources of a task instance.
        /// </summary>
        /// <value>
        /// The on before task sources changed.
        /// </value>
        [XmlTagCallback("onbeforetasksourceschanged", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskSourcesChanged { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after a change on the input sources of a task instance.
        /// </summary>
        /// <value>
        /// The on after task sources changed.
        /// </value>
        [XmlTagCallback("onaftertasksourceschanged", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnAfterTaskSourcesChanged { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before a creation of a new instance.
        /// </summary>
        /// <value>
        /// The on before task creation.
        /// </value>
        [XmlTagCallback("onbeforetaskcreation", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskCreation { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after a creation of a new instance.
        /// </summary>
        /// <value>
        /// The on after task creation.
        /// </value>
        [XmlTagCallback("onaftertaskcreation", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnAfterTaskCreation { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before a deletion of an instance.
        /// </summary>
        /// <value>
        /// The on before task deletion.
        /// </value>
        [XmlTagCallback("onbeforetaskdeletion", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskDeletion { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after a deletion of an instance.
        /// </summary>
        /// <value>
        /// The on after task deletion.
        /// </value>
        [XmlTagCallback("onaftertaskdeletion", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnAfterTaskDeletion { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before a generic transfer to check if the result can be used by the task.
        /// </summary>
        /// <value>
        /// The on before task can use transfer.
        /// </value>
        [XmlTagCallback("onbeforetaskcanusetransfer", CallbackType = typeof(ActionCallback<IUserObject, IUserObject>))]
        public OrderableCallback OnBeforeTaskCanUseTransfer { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after a generic transfer to check if the result can be used by the task.
        /// </summary>
        /// <value>
        /// The on after task can use transfer.
        /// </value>
        [XmlTagCallback("onaftertaskcanusetransfer", CallbackType = typeof(FuncCallback<IUserObject, IUserObject, object, object>))]
        public OrderableCallback OnAfterTaskCanUseTransfer { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just before a generic duplication to check if the task can be duplicated.
        /// </summary>
        /// <value>
        /// The on before task can duplicate.
        /// </value>
        [XmlTagCallback("onbeforetaskcanduplicate", CallbackType = typeof(ActionCallback))]
        public OrderableCallback OnBeforeTaskCanDuplicate { get; set; }

        /// <summary>
        /// Gets or sets the callback called by Project.ServerExe just after a generic duplication to check if the task can be duplicated.
        /// </summary>
        /// <value>
        /// The on after task can duplicate.
        /// </value>
        [XmlTagCallback("onaftertaskcanduplicate", CallbackType = typeof(FuncCallback<object, object>))]
        public OrderableCallback OnAfterTaskCanDuplicate { get; set; }

        /// <summary>
        /// Each before and after pair shares a hook point. The before hooks are actions, while the
        /// after hooks are functions that take the prior result and return a new one, as their
        /// callback types show.
        /// </summary>
        [XmlTagCallback("onbeforetaskstatus", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskStatus { get; set; }

        /// <summary>
        /// Takes the user object and the status object, and returns an object.
        /// </summary>
        [XmlTagCallback("onaftertaskstatus", CallbackType = typeof(FuncCallback<IUserObject, object, object>))]
        public OrderableCallback OnAfterTaskStatus { get; set; }

        /// <summary>
        /// Called before a property of a task instance is read.
        /// </summary>
        [XmlTagCallback("onbeforetaskpropertyretrieval", CallbackType = typeof(ActionCallback<IUserObject>))]
        public OrderableCallback OnBeforeTaskPropertyRetrieval { get; set; }

        /// <summary>
        /// Takes the user object and the retrieved value, and returns an object.
        /// </summary>
        [XmlTagCallback("onaftertaskpropertyretrieval", CallbackType = typeof(FuncCallback<IUserObject, object, object>))]
        public OrderableCallback OnAfterTaskPropertyRetrieval { get; set; }

    }
}
