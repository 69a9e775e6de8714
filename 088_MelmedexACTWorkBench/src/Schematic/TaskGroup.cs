/*
 * Represents a serializable schematic entity that groups workflow tasks. It keeps the include
 * entries read from an XML data model, the task entities actually attached to it, and an internal
 * object. When that internal object is a DataReference, the header text and caption are stored on
 * it and read back from it through entity property queries and commands. Initialize takes its
 * name, category and flags from a system template record. Removing the last child task removes the
 * group from the simulation data manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Addins;

namespace Melmedex.ACT.WorkBench.Schematic
{
    [Serializable]
    public class TaskGroup : SimEntity
    {
        /// <summary>
        /// Assigned only by Initialize, and only when the item passed in is a SystemTemplateRecord.
        /// </summary>
        protected SystemTemplateRecord _record;

        /// <summary>
        /// Backing field for InternalObject. HeaderText and Caption only reach storage when this
        /// holds a DataReference.
        /// </summary>
        protected Object _internalObject;

        #region Xml Properties

        [DataModelAttributeMap("Category")]
        public string Category
        {
            get;
            set;
        }

        [DataModelAttributeMap("Abbreviation")]
        public string Abbreviation
        {
            get;
            set;
        }

        [DataModelAttributeMap("IsParametricGroup")]
        public bool IsParametricGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Not stored on this object: the getter queries the data reference and gives an empty
        /// string when there is none, and the setter then does nothing.
        /// </summary>
        public string HeaderText
        {
            get
            {
                string value = "";

                DataReference dataRef = InternalObject as DataReference;
                if (dataRef != null)
                {
                    value = (string)GetEntityPropertyQuery.InvokeAndWait(dataRef, "HeaderText");
                }
                return value;
            }
            set
            {
                DataReference dataRef = InternalObject as DataReference;
                if (dataRef != null)
                {
                    SetEntityPropertyCommand.InvokeAndWait(dataRef, "HeaderText", value);
                }
            }
        }

        /// <summary>
        /// Include entries from the data model's task tags. ReadDataModel appends to this list
        /// without clearing it.
        /// </summary>
        public List<IncludeInfo> Tasks
        {
            get;
            set;
        }

        public List<IncludeInfo> Groups
        {
            get;
            set;
        }

        /// <summary>
        /// Live task entities attached through AddTask, as opposed to the include entries in Tasks
        /// and Groups.
        /// </summary>
        protected List<SimEntity> ChildTasks
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Passes a null manager and id 0 straight to the base constructor.
        /// </summary>
        public TaskGroup()
            : this(null, 0)
        {
        }

        /// <summary>
        /// The manager must be non-null, because a new id is drawn from its extension's application
        /// context before the chained constructor runs.
        /// </summary>
        public TaskGroup(SimDataManager manager)
            : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }

        public TaskGroup(TaskGroupExtensionDefinition system)
            : this(system.Extension.SimulationDataManager)
        {
        }

        public TaskGroup(SimDataManager manager, int id)
            : base(manager, id)
        {
            Tasks = new List<IncludeInfo>();
            ChildTasks = new List<SimEntity>();
            Groups = new List<IncludeInfo>();
        }

        public TaskGroup(SimDataDefinition definition)
            : this(definition.Extension.SimulationDataManager)
        {
            InitFromDefinition(definition, false);
        }

        #endregion

        #region Serializable

        public TaskGroup(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
            // The base deserialization may leave these lists unset, so each one is replaced with
            // an empty list only if it is null.
            Tasks = Tasks ?? new List<IncludeInfo>();
            ChildTasks = ChildTasks ?? new List<SimEntity>();
            Groups = Groups ?? new List<IncludeInfo>();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Call this after InternalObject is set: the HeaderText assignment below is lost when
        /// there is no DataReference.
        /// </summary>
        internal void Initialize(Object item)
        {
            var taskGroupRef = InternalObject as DataReference;

            if (taskGroupRef != null)
            {
                Abbreviation = taskGroupRef.Name;
            }

            if (item is SystemTemplateRecord)
            {
                var nameQualifier = (taskGroupRef != null) ? taskGroupRef.DataIdentifier.NameQualifier : string.Empty;
                _record = item as SystemTemplateRecord;
                // SystemType "Modal" with qualifier "2" gives "Modal 2". An empty qualifier gives
                // just "Modal" with no trailing space.
                Name = string.Format("{0}{1}{2}", _record.SystemType, (nameQualifier == string.Empty) ? "" : " ",
                    (nameQualifier == string.Empty) ? "" : nameQualifier);

                Category = _record.Category;
                HeaderText = _record.ToolboxDisplayText;
                IsParametricGroup = _record.IsParametric;
            }
        }

        #endregion

        #region Implementation

        protected override IUserObject CreateUserEntity()
        {
            return new UserTaskGroup(this);
        }

        public string Caption
        {
            get
            {
                string value = "";

                DataReference dataRef = InternalObject as DataReference;
                if (dataRef != null)
                {
                    value = (string)GetEntityPropertyQuery.InvokeAndWait(dataRef, "DisplayText");
                }
                return value;
            }
            set
            {
                DataReference dataRef = InternalObject as DataReference;
                if (dataRef != null)
                {
                    SetEntityPropertyCommand.InvokeAndWait(dataRef, "DisplayText", value);
                }
            }
        }

        /// <summary>
        /// Updates the data reference through the HeaderText setter and then sends the same
        /// property command directly. Without a DataReference it has no effect.
        /// </summary>
        internal void SetHeaderText(string newText)
        {
            HeaderText = newText;

            DataReference dataRef = InternalObject as DataReference;
            if (dataRef != null)
            {
                SetEntityPropertyCommand.InvokeAndWait(dataRef, "HeaderText", newText);
            }
        }

        /// <summary>
        /// The emptiness check runs even when the task was not in the list, so calling this on an
        /// already empty group still removes it.
        /// </summary>
        internal void RemoveChildTask(SimEntity task)
        {
            if (ChildTasks.Contains(task))
            {
                ChildTasks.Remove(task);
            }
            if (ChildTasks.Count == 0)
            {
                OnRemove();
                if (Extension != null)
                {
                    Extension.SimulationDataManager.RemoveObject(this);
                }
            }
        }

        /// <summary>
        /// Base fields are read first, then the include lists, then the category default. Caption
        /// falls back to Name only after the caption has been written to and read back from the
        /// data reference.
        /// </summary>
        private void ReadDataModel(Extension extension, Melmedex.ACT.Core.XmlDataModel.TaskGroup dataModel)
        {
            base.ReadDataModel(dataModel);

            foreach (Melmedex.ACT.Core.XmlDataModel.IncludeTag tag in dataModel.Tasks)
            {
                Tasks.Add(new IncludeInfo(tag.Name, tag.Caption, tag.External));
            }

            foreach (Melmedex.ACT.Core.XmlDataModel.IncludeTag tag in dataModel.Groups)
            {
                Groups.Add(new IncludeInfo(tag.Name, tag.Caption, tag.External));
            }

            if (string.IsNullOrEmpty(Category))
            {
                Category = SchematicManager.ACTToolBoxGroupName;
            }

            HeaderText = dataModel.HeaderText;
            // Without a DataReference this write is dropped and the read below yields an empty
            // string, so the Name fallback is also dropped.
            Caption = ((Melmedex.ACT.Core.XmlDataModel.SimEntity)dataModel).Caption;

            if (string.IsNullOrEmpty(Caption))
            {
                Caption = Name;
            }
        }

        /// <summary>
        /// Does not check for duplicates. It also sets the task's back-reference, which ties the
        /// task to this group.
        /// </summary>
        internal void AddTask(Task task)
        {
            ChildTasks.Add(task);
            task.TaskGroup = this;
        }

        internal bool ContainsTask(Task task)
        {
            return ChildTasks.Contains(task);
        }

        public virtual object InternalObject
        {
            get { return _internalObject; }
            internal set { _internalObject = value; }
        }

        public virtual IEnumerable<IWorkflowTask> GetTasks()
        {
            // Returns a snapshot list. A child whose user entity is not an IWorkflowTask appears
            // in it as null.
            return ChildTasks.Select(task => task.UserEntity as IWorkflowTask).ToList();
        }

        public TaskGroupTemplate Template
        {
            // Null when the definition is missing or is not a TaskGroupTemplate.
            get { return SimDataDefinition as TaskGroupTemplate; }
        }

        #endregion
    }
}
