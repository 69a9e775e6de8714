/*
 * Turns extension XML data models into task group and task templates, and makes those templates
 * the factories for their instances. Each template constructor stores its definition, creates
 * empty collections and sets Extension, then reads the data model into includes, inputs, outputs,
 * context menu entries and callbacks. Instances are built by reflection, with the template passed
 * as the constructor argument. The template records the instances it creates so their user objects
 * can be listed. UIEntry wraps one menu entry's attributes, its OnClick callback and its entry
 * type.
 */
using System;
using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.UserObject;


namespace Melmedex.ACT.WorkBench.Schematic
{

    //-----------------------------------------------------------
    // TaskGroupExtensionDefinition
    //-----------------------------------------------------------
    public class TaskGroupExtensionDefinition
    {
        /// <summary>
        /// The XML data model and its owning extension, which TaskGroupTemplate reads during
        /// construction.
        /// </summary>
        public Melmedex.ACT.Core.XmlDataModel.TaskGroup DataModel { get; set; }
        public Core.Extension Extension { get; set; }
    }

    //-----------------------------------------------------------
    // TaskGroupTemplate
    // TaskGroup template binding
    //-----------------------------------------------------------
    public class TaskGroupTemplate : Core.SimData.SimDataDefinition
    {
        TaskGroupExtensionDefinition _definition;
        protected object _internalObject = null;
        private IUserObject _userEntity = null;

        public List<IncludeInfo> Tasks { get; set; }
        public string Abbreviation { get; set; }
        public string Category { get; set; }
        public string HeaderText { get; set; }
        public bool IsParametricGroup { get; set; }

        /// <summary>
        /// Filled by CreateTaskGroupInstanceFromTemplate and read by ChildTaskGroups. Instances
        /// made by CreateTaskGroupInstanceChildCopy are not added here.
        /// </summary>
        private List<TaskGroup> _createdTaskGroups = new List<TaskGroup>();

        /// <summary>
        /// _definition must be assigned before Initialize, because Initialize reads both its
        /// extension and its data model.
        /// </summary>
        public TaskGroupTemplate(TaskGroupExtensionDefinition system)
            : base(typeof(TaskGroup), null)
        {
            _definition = system;
            Initialize();
        }

        /// <summary>
        /// Tasks must exist and Extension must be set before ReadDataModel runs, since reading
        /// appends include entries to Tasks.
        /// </summary>
        private void Initialize()
        {
            Tasks = new List<IncludeInfo>();
            Extension = _definition.Extension;
            ReadDataModel(_definition.DataModel);
        }

        protected IUserObject CreateUserEntity()
        {
            return new UserTaskGroupTemplate(this);
        }

        /// <summary>
        /// Activator needs T to have a public constructor that accepts this template; otherwise the
        /// call throws. The instance is recorded, so it appears in ChildTaskGroups until
        /// RemoveChildTaskGroup is called.
        /// </summary>
        internal T CreateTaskGroupInstanceFromTemplate<T>(object internalObject) where T : TaskGroup
        {

            T taskGroupEntity = (T)Activator.CreateInstance(typeof(T), new object[] { this });
            
            
            taskGroupEntity.InternalObject = internalObject;

            _createdTaskGroups.Add(taskGroupEntity);

            taskGroupEntity.InternalObject = internalObject;


            return taskGroupEntity;
        }

        /// <summary>
        /// Builds an instance bound to internalObject and copies data values from copySource, so
        /// actions that run on the copy see the source's values.
        /// </summary>
        internal T CreateTaskGroupInstanceChildCopy<T>(object internalObject, Core.SimData.SimEntity copySource) where T : TaskGroup
        {
            T taskGroupEntity = (T)Activator.CreateInstance(typeof(T), new object[] { this });
            taskGroupEntity.InternalObject = internalObject;

            // Provide a means to copy the UserTask data model from source to destination.
            // This is required by actions that operate on the copied task and need to work
            // with data values on the copied task when they are evaluated.
            taskGroupEntity.CopyFrom(copySource, false, false);


            taskGroupEntity.InternalObject = internalObject;
            return taskGroupEntity;
        }

        /// <summary>
        /// dataModel must be a TaskGroup data model; the as-cast otherwise yields null, and reading
        /// Tasks from it would throw.
        /// </summary>
        public override void ReadDataModel(SimEntity dataModel)
        {
            base.ReadDataModel(dataModel);

            Melmedex.ACT.Core.XmlDataModel.TaskGroup taskGroupDataModel = dataModel as Melmedex.ACT.Core.XmlDataModel.TaskGroup;

            foreach (IncludeTag include in taskGroupDataModel.Tasks)
            {
                Tasks.Add(new IncludeInfo(include.Name, include.Caption, include.External));
            }

            // An empty or null header falls back to the template caption. For example, HeaderText
            // "" with Caption "Mesh" gives HeaderText "Mesh".
            HeaderText = string.IsNullOrEmpty(taskGroupDataModel.HeaderText) ? this.Caption : taskGroupDataModel.HeaderText;
            Abbreviation = taskGroupDataModel.Abbreviation;
            Category = taskGroupDataModel.Category;
            IsParametricGroup = taskGroupDataModel.IsParametricGroup;
        }

        public object InternalObject
        {
            get { return _internalObject; }
            internal set { _internalObject = value; }
        }

        internal void RemoveChildTaskGroup(TaskGroup taskGroup)
        {
            // Removing an instance that is not tracked does nothing.
            if (_createdTaskGroups.Contains(taskGroup))
            {
                _createdTaskGroups.Remove(taskGroup);
            }
        }

        /// <summary>
        /// Builds a new list on every read, in creation order, so callers get a snapshot that later
        /// creations or removals do not change.
        /// </summary>
        public IEnumerable<IUserObject> ChildTaskGroups
        {
            get {
                var childGroups = new List<IUserObject>();
                foreach (var child in _createdTaskGroups)
                {
                    childGroups.Add(child.UserEntity);
                }
                return childGroups;
            }
        }
        /// <summary>
        /// The user object is created lazily on first access and the same one is returned
        /// afterwards.
        /// </summary>
        public IUserObject UserEntity
        {
            get
            {
                if (_userEntity == null)
                {
                    _userEntity = this.CreateUserEntity();
                }
                return _userEntity;
            }
        }
    }

    public class IncludeInfo
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public bool External { get; set; }

        public IncludeInfo()
        {
        }

        public IncludeInfo(string name, string caption)
            : this(name, caption, false)
        {
        }

        public IncludeInfo(string name, string caption, bool external)
        {
            this.Name = name;
            // A missing caption falls back to the name. For example, name "Meshing" with caption
            // null gives Caption "Meshing".
            this.Caption = string.IsNullOrEmpty(caption) ? name : caption;
            this.External = external;
        }
    }
}//end namespace

namespace Melmedex.ACT.WorkBench.Schematic
{

    //-----------------------------------------------------------
    // TaskExtensionDefinition
    //-----------------------------------------------------------
    public class TaskExtensionDefinition
    {
        public Melmedex.ACT.Core.XmlDataModel.Task DataModel { get; set; }
        public Core.Extension Extension { get; set; }
    }

    //-----------------------------------------------------------
    // TaskTemplate
    // Binds an extension definition
    //-----------------------------------------------------------
    [Melmedex.ACT.Interfaces.System.PublishedApplicationAttribute("Project")]
    public class TaskTemplate : Core.SimData.SimDataDefinition
    {
        TaskExtensionDefinition _definition;

        public List<Input> Inputs;
        public List<List<Input>> InputGroups;
        public List<Output> Outputs;
        public List<UIEntry> ContextMenuEntries { get; set; }

        internal string Class;

        /// <summary>
        /// Filled by AttributeHelper.InitializeCallbacks through the "CanConsumeData" map when the
        /// data model defines that callback; otherwise it stays null.
        /// </summary>
        [DataModelCallbackMap("CanConsumeData")]
        public FuncCallback<object, IUserObject, bool> CanConsumeData;

        public bool EnableGenericTransfer;

        /// <summary>
        /// Guards context-menu registration so it happens at most once per template.
        /// </summary>
        private bool _userInterfaceInitialized;
        private object _internalObject;
        private IUserObject _userEntity;

        private List<Task> _createdTasks = new List<Task>();

        public TaskTemplate(TaskExtensionDefinition component)
            : base(typeof(Task), null)
        {
            _definition = component;
            Initialize();
        }

        /// <summary>
        /// The collections and the UI flag must be reset before ReadDataModel, because reading
        /// fills these lists and then calls InitUserInterface.
        /// </summary>
        private void Initialize()
        {
            Inputs = new List<Input>();
            InputGroups = new List<List<Input>>();
            Outputs = new List<Output>();
            ContextMenuEntries = new List<UIEntry>();
            _userInterfaceInitialized = false;
            Extension = _definition.Extension;
            ReadDataModel(_definition.DataModel);
        }

        /// <summary>
        /// Registration happens only in an interactive session that has a main window. If those
        /// conditions fail, the flag stays false, so a later call can still register the entries.
        /// </summary>
        public void InitUserInterface()
        {
            if (Melmedex.UI.UIManager.IsRunningInteractively && Melmedex.UI.UIManager.Instance.MainWindow != null)
            {
                if (!_userInterfaceInitialized)  // Only do once per extension.
                {
                    _userInterfaceInitialized = true;


                    // The queued operation enumerates ContextMenuEntries when it runs, and it
                    // skips entries without an OnClick callback. Each remaining entry is labelled
                    // with its caption, or with its name when the caption is empty.
                    Melmedex.UI.UIManager.Instance.InvokeOperationAsync("Create dynamic entity", () =>
                        {
                            Melmedex.UI.ContextMenuManager cmMgr = Melmedex.UI.UIManager.Instance.ContextMenuManager;
                            foreach (var entry in this.ContextMenuEntries)
                            {
                                if (entry.OnClick != null)
                                {
                                    var op = new Gui.GenericComponentOperation(this, entry.OnClick);

                                    cmMgr.AddSessionDynamicEntity( //standard context menu
                                             "Standard",
                                             Melmedex.UI.MenuEntityType.Command,
                                             string.IsNullOrEmpty(entry.Caption) ? entry.Name : entry.Caption,
                                             false,
                                             entry.Icon,
                                             Addin.ImageLibrary,
                                             entry.Priority,
                                             null,
                                             (Melmedex.UI.Interfaces.IGuiOperation)op
                                         );
                                }
                            }

                            
                        }, true);
                }
            }
        }

        /// <summary>
        /// The instance receives the template Class and is initialized. It is then bound to
        /// internalObject through the Project application's object manager and tracked in
        /// _createdTasks.
        /// </summary>
        internal T CreateTaskInstanceFromTemplate<T>(object internalObject) where T : Task
        {
            T taskEntity = (T)Activator.CreateInstance(typeof(T), new object[] { this });
            ////ugly workaround
            taskEntity.Class = this.Class;
            taskEntity.InitAfterLoad();

            //we need to bind the task to the specified internal object instance
            Project.ProjectApplicationAPI projectApi = (Project.ProjectApplicationAPI)Core.ApplicationRepository.GetApplication("Project");
            projectApi.ObjectManager.BindEntityWithExistingObject(taskEntity, internalObject);
            taskEntity.InternalObject = internalObject;
            _createdTasks.Add(taskEntity);
            return taskEntity;
        }

        /// <summary>
        /// Unlike the task group copy, a copied task is also bound through the object manager and
        /// tracked in _createdTasks, so it appears in ChildTasks.
        /// </summary>
        internal T CreateTaskInstanceChildCopy<T>(object internalObject, Core.SimData.SimEntity copySource) where T : Task
        {
            T taskEntity = (T)Activator.CreateInstance(typeof(T), new object[] { this });
            ////ugly workaround
            taskEntity.Class = this.Class;
            taskEntity.InitAfterLoad();

            // Provide a means to copy the UserTask data model from source to destination.
            // This is required by actions that operate on the copied task and need to work
            // with data values on the copied task when they are evaluated.
            taskEntity.CopyFrom(copySource, false, false);
  
            //we need to bind the task to the specified internal object instance
            Project.ProjectApplicationAPI projectApi = (Project.ProjectApplicationAPI)Core.ApplicationRepository.GetApplication("Project");
            projectApi.ObjectManager.BindEntityWithExistingObject(taskEntity, internalObject);
            taskEntity.InternalObject = internalObject;
            _createdTasks.Add(taskEntity);
            return taskEntity;
        }

        public override void ReadDataModel(SimEntity dataModel)
        {
            base.ReadDataModel(dataModel);

            Melmedex.ACT.Core.XmlDataModel.Task taskDataModel = dataModel as Melmedex.ACT.Core.XmlDataModel.Task;

            foreach (var inputs in taskDataModel.Inputs)
            {
                foreach (var input in inputs.InputCollection)
                {
                    // Inputs inside a group go only into InputGroups, never into Inputs. An input
                    // marked as a group that is not an InputGroup still adds an empty group.
                    if (input.IsGroup)
                    {
                        // create a new group

                        List<Input> newGroup = new List<Input>();

                        var inputGroup = input as InputGroup;
                        if( inputGroup != null )
                        {
                            foreach(var groupedInput in inputGroup.InputCollection)
                            {
                                var extInput = new Input(Extension, groupedInput);
                                newGroup.Add(extInput);
                            }
                        }

                        this.InputGroups.Add(newGroup);
                    }
                    else
                    {
                        Input newInput = new Input(Extension, input as Melmedex.ACT.Core.XmlDataModel.Input);
                        Inputs.Add(newInput);
                    }
                }
            }

            foreach (var outputs in taskDataModel.Outputs)
            {
                foreach (var output in outputs.OutputCollection)
                {
                    Output newOutput = new Output(Extension, output);
                    Outputs.Add(newOutput);
                }
            }

            foreach (var contextMenu in taskDataModel.ContextMenuEntries)
            {
                foreach (var entry in contextMenu.UIEntryCollection)
                {
                    UIEntry newUIEntry = new UIEntry(Extension, entry);
                    ContextMenuEntries.Add(newUIEntry);
                }
            }

            // Wraps the single CanConsumeData definition in a callback collection so the attribute
            // helper can bind it to the field that carries the matching callback map.
            if (taskDataModel.CanConsumeData != null)
            {
                var callbacksCollection = new Callbacks();
                if (callbacksCollection.CallbackCollection == null)
                {
                    callbacksCollection.CallbackCollection = new List<CallbackBase>();
                }

                callbacksCollection.CallbackCollection.Add(taskDataModel.CanConsumeData);

                AttributeHelper.InitializeCallbacks(this, false, callbacksCollection, Extension.ScriptScope, Core.ApplicationRepository.GetApplication("Project"));
            }

            // Class has to be set before InitUserInterface, and the context menu entries have
            // already been read by this point, so registration sees them all.
            this.Class = taskDataModel.Class;
            this.InitUserInterface();

            EnableGenericTransfer = taskDataModel.EnableGenericTransfer;
        }

        protected IUserObject CreateUserEntity()
        {
            return new UserTaskTemplate(this);
        }

        public object InternalObject { 
            get { return _internalObject; }
            internal set { _internalObject = value; }
        }

        internal void RemoveChildTask(Task task)
        {
            if (_createdTasks.Contains(task))
            {
                _createdTasks.Remove(task);
            }
        }

        public IEnumerable<IUserObject> ChildTasks
        {
            get
            {
                var childTasks = new List<IUserObject>();
                foreach (var child in _createdTasks)
                {
                    childTasks.Add(child.UserEntity);
                }
                return childTasks;
            }
        }

        /// <summary>
        /// The base name followed by the schematic manager's template suffix.
        /// </summary>
        public string TemplateName { get { return base.Name + SchematicManager.TemplateSuffix; } }
        public IUserObject UserEntity
        {
            get
            {
                if (_userEntity == null)
                {
                    _userEntity = this.CreateUserEntity();
                }
                return _userEntity;
            }
        }

        /// <summary>
        /// Returns the ungrouped inputs first, then the grouped ones in group order, skipping any
        /// already in the list. For example, Inputs [A] with groups [[B, A]] gives [A, B].
        /// </summary>
        public List<Input> AllInputs
        {
            get
            {
                var all = new List<Input>(Inputs);
                foreach (var group in InputGroups)
                {
                    foreach (var input in group)
                    {
                        if (!all.Contains(input))
                        {
                            all.Add(input);
                        }
                    }
                }
                return all;
            }
        }
    }
}//end namespace

namespace Melmedex.ACT.WorkBench.Schematic
{
    
    public class UIEntry
    {
        [DataModelAttributeMap("Priority")]
        public float Priority { get; set; }

        [DataModelAttributeMap("Name")]
        public string Name { get; set; }

        [DataModelAttributeMap("Caption")]
        public string Caption { get; set; }

        [DataModelAttributeMap("Version")]
        public int Version { get; set; }

        [DataModelAttributeMap("Icon")]
        public string Icon { get; set; }

        [DataModelCallbackMap("OnClick")]
        public ActionCallback<IUserObject> OnClick;

        public UIEntryType Type { get; set; }
        public Core.Extension Extension { get; private set; }

        public UIEntry(Core.Extension extension, Melmedex.ACT.Core.XmlDataModel.UIEntry entry)
        {
            Extension = extension;
            ReadDataModel(entry);
        }

        private void ReadDataModel(Melmedex.ACT.Core.XmlDataModel.UIEntry entry)
        {
            // Copies the attribute-mapped values (Priority, Name, Caption, Version, Icon) from the
            // XML entry onto this object.
            ACT.Core.Xml.XmlHelpers.PopulatePropertiesFromDataModel(this, entry);

            // Binds each callback block, such as OnClick, in the extension's script scope.
            foreach (var callback in entry.Callbacks)
            {
                AttributeHelper.InitializeCallbacks(this, false, callback, Extension.ScriptScope, Extension.ApplicationContext.ApplicationAPI);
            }

            // The type is matched case-insensitively under the invariant culture. An unknown value
            // maps to ContextMenuEntry, and a null or empty value leaves Type unchanged.
            if (!string.IsNullOrEmpty(entry.Type))
            {
                switch (entry.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                {
                    case "contextmenuentry":
                        Type = UIEntryType.ContextMenuEntry;
                        break;
                    case "menuentry":
                        Type = UIEntryType.MenuEntry;
                        break;
                    case "toolbarentry":
                        Type = UIEntryType.ToolbarEntry;
                        break;
                    default:
                        Type = UIEntryType.ContextMenuEntry;
                        break;
                }
            }
        }
    }
}//end namespace
