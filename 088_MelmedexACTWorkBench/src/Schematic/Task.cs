/*
 * Exposes a schematic container's transfer data as a dictionary, and defines a task entity that
 * mirrors its property values both ways with the schematic. SchematicTransferData resolves one
 * transfer-data reference, then serves every read by a fresh query; Add, Remove and Clear fetch
 * the whole dictionary, change it and send it back, while the indexer reads and writes single
 * keys. Task fills its inputs, outputs, parameters, jobs and menu entries from an XML data model.
 * Task-side edits are pushed to the container's "ACTObject" reference, and schematic edits are
 * written into matching properties. Two flags keep each direction from echoing into the other, and
 * the property handlers are attached after CopyFrom or InitAfterLoad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.WorkBench.Schematic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.WorkBench.Schematic.Queries;
using Melmedex.ACT.WorkBench.Schematic.Commands;
using Melmedex.ACT.WorkBench.Automation.Workflows;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ACT.Core;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.ACT.Core.Messages;
using Melmedex.ProjectSchematic;
using System.Collections;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// Holds no dictionary of its own: each member queries the schematic again, so results reflect
    /// the stored state at the moment of the call.
    /// </summary>
    public class SchematicTransferData : IDictionary<string, object>
    {
        Task _task;
        /// <summary>
        /// Resolved once in the constructor from the task's container; every later call goes
        /// through this reference.
        /// </summary>
        DataReference _transferDataRef;

        public SchematicTransferData(Task task)
        {
            _task = task;
            // The cast requires the task's InternalObject to be a DataContainerReference;
            // TransferData only builds this wrapper when that holds.
            _transferDataRef = GetTransferDataQuery.InvokeAndWait((DataContainerReference)_task.InternalObject);
        }

        public void Add(string key, object value)
        {
            // Read-modify-write: a duplicate key makes Dictionary.Add throw here, before anything
            // is sent back, so the stored data stays unchanged.
            Dictionary<string, object> dict = GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef);
            dict.Add(key, value);
            Commands.SetTransferDataDictionaryCommand.InvokeAndWait(_transferDataRef, dict);
        }

        public bool ContainsKey(string key)
        {
            return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).ContainsKey(key);
        }

        public ICollection<string> Keys
        {
            get 
            { 
                return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).Keys; 
            }
        }

        public bool Remove(string key)
        {
            Dictionary<string, object> dict = GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef);
            // A missing key yields false, but the unchanged dictionary is still written back.
            bool res = dict.Remove(key);
            Commands.SetTransferDataDictionaryCommand.InvokeAndWait(_transferDataRef, dict);
            return res;
        }

        public bool TryGetValue(string key, out object value)
        {
            return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).TryGetValue(key, out value);
        }

        public ICollection<object> Values
        {
            get 
            { 
                return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).Values; 
            }
        }

        public object this[string key]
        {
            get
            {
                // Single-key access uses its own value query and command instead of the
                // whole-dictionary round trip used by Add, Remove and Clear.
                return GetTransferDataValueQuery.InvokeAndWait(_transferDataRef, key);
            }

            set
            {
                SetTransferDataValueCommand.InvokeAndWait(_transferDataRef, key, value);
            }
        }

        public void Add(KeyValuePair<string, object> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            Dictionary<string, object> dict = GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef);
            dict.Clear();
            // Sends back an empty dictionary, replacing the stored one.
            Commands.SetTransferDataDictionaryCommand.InvokeAndWait(_transferDataRef, dict);
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            // Goes through the pair-collection Contains, so both the key and the value must match.
            return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).Contains(item);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
        }

        public int Count
        {
            get 
            { 
                return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).Count; 
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            // Matches on the key only; whatever value is stored under it is removed.
            return Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetTransferDataDictionaryQuery.InvokeAndWait(_transferDataRef).GetEnumerator();
        }    
    }


    /// <summary>
    /// Task entity that owns the schematic container link, its transfer data, and the two-way
    /// property sync with the schematic.
    /// </summary>
    [Serializable]
    public class Task : SimEntity
    {
        bool _userInterfaceInitialized;

        #region Internal Callbacks

        /// <summary>
        /// Each callback field carries the data-model callback name it is mapped to by the
        /// attribute.
        /// </summary>
        [DataModelCallbackMap("OnInitialize")]
        public ActionCallback<IUserObject> OnInitialize;

        [DataModelCallbackMap("OnLoad")]
        public ActionCallback<IUserObject> OnLoad;

        [DataModelCallbackMap("OnUpdate")]
        public ActionCallback<IUserObject> OnUpdate;

        [DataModelCallbackMap("OnRefresh")]
        public ActionCallback<IUserObject> OnRefresh;

        [DataModelCallbackMap("OnReset")]
        public ActionCallback<IUserObject> OnReset;

        [DataModelCallbackMap("OnEdit")]
        public ActionCallback<IUserObject> OnEdit;

        [DataModelCallbackMap("OnStatus")]
        public FuncCallback<IUserObject, Object> OnStatus;

        [DataModelCallbackMap("OnReport")]
        public ActionCallback<IUserObject, Object> OnReport;

        [DataModelCallbackMap("OnDelete")]
        public ActionCallback<IUserObject> OnDelete;

        [DataModelCallbackMap("CanConsumeData")]
        public FuncCallback<object, IUserObject, bool> CanConsumeData;

        #endregion

        #region Private Fields

        /// <summary>
        /// Set at the very end of ReadDataModel, after all collections have been filled from it.
        /// </summary>
        internal Melmedex.ACT.Core.XmlDataModel.Task XmlDataModel { get; set; }

        /// <summary>
        /// Inputs holds ungrouped inputs; each list in InputGroups comes from one group entry of
        /// the data model.
        /// </summary>
        public List<Input> Inputs;
        public List<List<Input>> InputGroups;
        public List<Output> Outputs;

        /// <summary>
        /// Reentrancy guards: while one is set, the handler for the other direction does nothing,
        /// so a value pushed to the schematic does not come back as a schematic change, and the
        /// reverse.
        /// </summary>
        bool _settingPropertyFromSchematic = false;
        bool _settingPropertyFromACT = false;
        internal bool IsActTask = true;
        protected object _internalObject;
        /// <summary>
        /// Starts as a plain in-memory dictionary; the TransferData getter swaps it for a
        /// schematic-backed one once a container is attached.
        /// </summary>
        protected IDictionary<string, object> _transferData;
        private TaskGroup _taskGroup;

        private List<Melmedex.ACT.Interfaces.UserObject.IUserObject> _sourceTasks = new List<IUserObject>();
        private List<Melmedex.ACT.Interfaces.UserObject.IUserObject> _targetTasks = new List<IUserObject>();

        #endregion

        #region Properties

        [DataModelAttributeMap("EnableGenericTransfer")]
        public bool EnableGenericTransfer { get; set; }

        public List<UIEntry> ContextMenuEntries { get; set; }

        #endregion

        #region Schematic Specifc Members

        public List<Parameter> Parameters { get; set; }

        public List<RsmJob> RsmJobs { get; set; }

        internal bool SettingPropertyFromSchematic
        {
            get
            {
                return _settingPropertyFromSchematic;
            }
            set
            {
                _settingPropertyFromSchematic = value;
            }
        }

        internal bool SettingPropertyFromACT
        {
            get
            {
                return _settingPropertyFromACT;
            }
            set
            {
                _settingPropertyFromACT = value;
            }
        }

        #endregion

        #region Special C# Specific Members

        /// <summary>
        /// Accepts only null or a DataContainerReference; any other value is logged and ignored,
        /// leaving the previous object in place.
        /// </summary>
        public object InternalObject
        {
            get
            {
                return _internalObject;
            }

            internal set
            {
                if (value == null)
                {
                    _internalObject = value;
                    return;
                }

                if (value is DataContainerReference)
                {
                    _internalObject = value;

                    // Attaching a container also renames the task after it.
                    Name = ((DataContainerReference)value).Name;
                }
                else
                {
                    Log.WriteError("internal object for Task can only be of type DataContainerReference!");
                }
            }
        }

        public IDictionary<string, object> TransferData
        {
            get
            {
                // The swap happens on the first read after a container is attached. Entries
                // written to the local dictionary before then are not carried over, and a
                // dictionary assigned through the setter is replaced on the next read while a
                // container is set.
                if (!(_transferData is SchematicTransferData) && (_internalObject is DataContainerReference))
                {
                    _transferData = new SchematicTransferData(this);
                }

                return _transferData;
            }

            set
            {
                _transferData = value;
            }
        }

        /// <summary>
        /// Both action fields are reset to empty or null by InitializeMembers.
        /// </summary>
        public Dictionary<string, object> ActionArguments { get; internal set; }

        public object ActionReturnValue { get; internal set; }

        /// <summary>
        /// Same value as Template: the definition, when it is a TaskTemplate, otherwise null.
        /// </summary>
        public TaskTemplate MasterTask { get { return this.SimDataDefinition as TaskTemplate; } }
        #endregion

        /// <summary>
        /// Uses a null manager and id 0, so the task is tied to no simulation data manager.
        /// </summary>
        public Task() : base((SimDataManager)null, 0)
        {
            InitializeMembers();
        }

        /// <summary>
        /// Allocates a fresh id from the extension's application context.
        /// </summary>
        public Task(SimDataManager manager)
            : this(manager, manager.Extension.ApplicationContext.NewId)
        {
            
        }

        /// <summary>
        /// Chains through the manager constructor, so members are created and the task registered
        /// before the XML data model fills the collections.
        /// </summary>
        public Task(TaskExtensionDefinition component)
            : this(component.Extension.SimulationDataManager)
        {            
            var extension = component.Extension;
            var definition = component.DataModel;            
            ReadDataModel(extension, definition);
            _userInterfaceInitialized = false;
        }

        /// <summary>
        /// Chains the same way, then initializes from the definition rather than from a raw data
        /// model.
        /// </summary>
        public Task(ACT.Core.SimData.SimDataDefinition definition)
            : this(definition.Extension.SimulationDataManager)
        {
            InitFromDefinition(definition, false);
            _userInterfaceInitialized = false;
        }

        public Task(SimDataManager manager, int id)
            : base(manager, id)
        {
            InitializeMembers();
        }

        /// <summary>
        /// Does not call InitializeMembers, so none of the collections it creates are set up here.
        /// </summary>
        public Task(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Requires the container to have at least one component; only the first one's state is
        /// returned.
        /// </summary>
        public Melmedex.ProjectSchematic.State GetState(DataContainerReference container)
        {
            Melmedex.Core.DataModel.DataReference component = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(container, false)[0];

            Melmedex.ProjectSchematic.ComponentDetails details = Melmedex.ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(component);

            return details.State;

        }

        /// <summary>
        /// Resets collections, transfer data and action state, creates the user-facing wrapper, and
        /// registers the task with its extension's manager when an extension exists. Later calls to
        /// ReadDataModel append to these lists.
        /// </summary>
        protected void InitializeMembers()
        {
            RsmJobs = new List<RsmJob>();
            Parameters = new List<Parameter>();
            ContextMenuEntries = new List<UIEntry>();
            Inputs = new List<Input>();
            InputGroups = new List<List<Input>>();
            Outputs = new List<Output>();

            // Goes through the property setter, which accepts null and leaves Name untouched.
            InternalObject = null;

            UserEntity = CreateUserEntity();

            _transferData = new Dictionary<string, object>();

            _sourceTasks = new List<IUserObject>();
            _targetTasks = new List<IUserObject>();

            if (Extension != null)
                Extension.SimulationDataManager.AddExistingObject(this);

            ActionArguments = new Dictionary<string, object>();
            InternalObject = null;
            ActionReturnValue = null;

            IsActTask = true;
        }

        /// <summary>
        /// Uses the extension of the task's definition, so SimDataDefinition must be set before
        /// this is called.
        /// </summary>
        public override void ReadDataModel(Melmedex.ACT.Core.XmlDataModel.SimEntity dataModel)
        {
            Melmedex.ACT.Core.XmlDataModel.Task task = dataModel as Melmedex.ACT.Core.XmlDataModel.Task;
            ReadDataModel(SimDataDefinition.Extension, task);
        }

        /// <summary>
        /// Appends to the existing collections without clearing them, after the base entity has
        /// read the shared parts of the model.
        /// </summary>
        private void ReadDataModel(Melmedex.ACT.Core.Extension extension, Melmedex.ACT.Core.XmlDataModel.Task dataModel)
        {
            base.ReadDataModel(dataModel);

            foreach (Melmedex.ACT.Core.XmlDataModel.RsmJob rsmJob in dataModel.RsmJob)
            {
                RsmJobs.Add(new RsmJob(new RsmJobExtensionDefinition() { DataModel = rsmJob, Extension = extension }));
            }

            foreach (Melmedex.ACT.Core.XmlDataModel.Parameters parameters in dataModel.Parameters)
            {
                foreach (Melmedex.ACT.Core.XmlDataModel.Parameter parameter in parameters.ParameterCollection)
                {
                    Parameter param = new Parameter(extension, parameter);
                    Parameters.Add(param);
                }
            }

            foreach (Melmedex.ACT.Core.XmlDataModel.Inputs inputs in dataModel.Inputs)
            {
                foreach (Melmedex.ACT.Core.XmlDataModel.InputBase input in inputs.InputCollection)
                {
                    // A group entry becomes one list in InputGroups; an entry flagged as a group
                    // that is not an InputGroup still adds an empty list. Other entries go to
                    // Inputs.
                    if (input.IsGroup)
                    {
                        List<Input> inputList = new List<Input>();

                        Melmedex.ACT.Core.XmlDataModel.InputGroup iGroup = input as Melmedex.ACT.Core.XmlDataModel.InputGroup;

                        if (iGroup != null)
                        {
                            foreach (Melmedex.ACT.Core.XmlDataModel.Input dInput in iGroup.InputCollection)
                            {
                                Input singleInput = new Input(extension, dInput);
                                inputList.Add(singleInput);
                            }
                        }

                        InputGroups.Add(inputList);
                    }
                    else
                    {
                        Input i = new Input(extension, input as Melmedex.ACT.Core.XmlDataModel.Input);
                        Inputs.Add(i);
                    }
                }
            }

            foreach (Melmedex.ACT.Core.XmlDataModel.Outputs outarr in dataModel.Outputs)
            {
                foreach (Melmedex.ACT.Core.XmlDataModel.Output output in outarr.OutputCollection)
                {
                    Output o = new Output(extension, output);
                    Outputs.Add(o);
                }
            }

            foreach (Melmedex.ACT.Core.XmlDataModel.ContextMenus dataModelContextMenu in dataModel.ContextMenuEntries)
            {
                foreach (Melmedex.ACT.Core.XmlDataModel.UIEntry entry in dataModelContextMenu.UIEntryCollection)
                {
                    var menuEntry = new UIEntry(extension, entry);
                    ContextMenuEntries.Add(menuEntry);
                }
            }

            // Caption falls back to Name when the data model gives none.
            if (string.IsNullOrEmpty(Caption))
            {
                Caption = Name;
            }

            XmlDataModel = dataModel;
        }

        public override void CopyFrom(SimEntity other, bool callMigrate, bool restorePropertyIds)
        {
            base.CopyFrom(other, callMigrate, restorePropertyIds);
            // Handlers are attached after the base copy, so they hook the properties present once
            // copying is done.
            SetUpEventHandlers();
        }

        /// <summary>
        /// Subscribes PropertiesModifiedFromACT to every property; each call adds another
        /// subscription, since += does not check for duplicates.
        /// </summary>
        private void SetUpEventHandlers()
        {
            foreach (SimProperty prop in AllProperties)
            {
                prop.ValueChanged += new EventHandler<SimPropertyValueChangedEventArgs>(PropertiesModifiedFromACT);
            }
        }


        internal void InitAfterLoad()
        {
            // Binding with the application happens only when a Class is named.
            if (!string.IsNullOrEmpty(Class))
            {
                BindWithApplication(UserEntity, null);
            }

            InitAfterLoad(SimDataManager);
            SetUpEventHandlers();
        }

        protected IUserObject CreateUserEntity()
        {
            return new UserTask(this);
        }
        /// <summary>
        /// Ungrouped inputs first, then grouped inputs not already listed, using Input's equality.
        /// Example: Inputs [a], groups [[b, c], [c]] gives [a, b, c].
        /// </summary>
        public List<Input> AllInputs
        {
            get
            {
                List<Input> res = new List<Input>(this.Inputs);

                foreach (List<Input> group in InputGroups)
                {
                    foreach (Input input in group)
                    {
                        if (!res.Contains(input))
                            res.Add(input);
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Each ungrouped input becomes its own one-item list, followed by the group lists
        /// themselves. Example: Inputs [a, b], groups [[c, d]] gives [[a], [b], [c, d]].
        /// </summary>
        public List<List<Input>> GetInputs()
        {
            List<List<Input>> res = new List<List<Input>>();

            foreach (Input input in this.Inputs)
            {
                res.Add(new List<Input>() { input });
            }

            res.AddRange(this.InputGroups);

            return res;
        }

        /// <summary>
        /// Pushes a task-side property change to the schematic object. It does nothing while a
        /// schematic change is being applied, and it raises SettingPropertyFromACT so the resulting
        /// schematic notification is ignored by PropertiesModifiedFromSchematic.
        /// </summary>
        public void PropertiesModifiedFromACT(Object sender, EventArgs e)
        {
            SimPropertyValueChangedEventArgs args = (SimPropertyValueChangedEventArgs) e;
            if (!SettingPropertyFromSchematic)
            {
                SettingPropertyFromACT = true;
                SimProperty prop = (SimProperty)sender;
                if (prop is SimPropertyGroup)
                {
                    // Cleared here because this return happens before the try whose finally would
                    // clear it.
                    SettingPropertyFromACT = false;
                    return;             // not interested in these changed, just the properties that belong to the group instead
                }
                try
                {
                    // An exception from Apply or Validate propagates; the finally still clears the
                    // flag.
                    prop.Apply();
                    prop.Validate();

                    object val = prop.Value;    // this one is required since SimProperty has the quantity value to reflect the selected unit

                    // special handling in case the value is a quantity type - it is native to operations in schematic and other more modern apps
                    if (val is SimQuantity)
                    {
                        val = ((SimQuantity)val).Value;
                    }
                    else if (prop.HasUnit && val is double)
                    {
                        val = new Quantity((double)val, prop.UnitString);
                    }

                    string propName = prop.Name;
                    IQueryContext ctx = CurrentContext.AsQueryContext;
                    DataContainerReference internalObjectContainer = (DataContainerReference)this.InternalObject;

                    IEnumerable<DataReference> drefs = GetSchematicPropertyObjects();

                    // Only the first reference whose type spec has a member with this property's
                    // name receives the value; the break stops further writes.
                    foreach (DataReference dref in drefs)
                    {
                        if (dref != null && ((StructSpec)dref.GetTypeSpec(ctx)).GetMemberNames().Contains(propName))
                        {
                            try
                            {
                                SetCustomEntityPropertyValueCommand.InvokeAndWait(dref, propName, val);
                                break;
                            }
                            catch(Exception ex)
                            {
                                Log.WriteError(ex);

                                // The old value is restored with SettingPropertyFromSchematic
                                // raised, so this restore does not re-enter the handler and push
                                // again; both flags are then cleared before the error is rethrown.
                                this.SettingPropertyFromSchematic = true;
                                prop.Value = args.OldValue;
                                this.SettingPropertyFromSchematic = false;
                                this.SettingPropertyFromACT = false;
                                throw ex;
                            }                        
                        }
                    }

                
                }
                finally
                {
                    SettingPropertyFromACT = false;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the spec is null, the name is empty, or no member key
        /// equals the name; otherwise it returns the Group of the first matching member as is.
        /// </summary>
        private string GetPropertyGroupNameForProperty(StructSpec owningObjectSpec, string propertyName)
        {
            string propGroup = "";

            if (owningObjectSpec != null && !string.IsNullOrEmpty(propertyName))
            {
                IEnumerable<DataSpec> matchingMembers = owningObjectSpec.GetMembers().Where(member => member.Key == propertyName).Select(member => member.Value);
                if (matchingMembers.Count() > 0)
                {
                    DataSpec typeSpec = matchingMembers.First();
                    propGroup = typeSpec.Group;
                }
            }
            return propGroup;
        }


        /// <summary>
        /// Applies schematic property changes to the task's properties. It does nothing while a
        /// task-side change is being pushed, and it raises SettingPropertyFromSchematic so the
        /// property setters here do not push back. propNames and memberPaths are read by the same
        /// index, so memberPaths must be at least as long as propNames.
        /// </summary>
        public void PropertiesModifiedFromSchematic(DataObject obj, string[] propNames, string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
        {
            if (!SettingPropertyFromACT)
            {
                this.SettingPropertyFromSchematic = true;

                try
                {
                    for (int index = 0; index < propNames.Length; ++index)
                    {
                        string propName = propNames[index];
                        string propMemberPath = memberPaths[index];
                        object propValue = obj.GetProperty(propName);

                        DataEntitySpec typeSpec = (DataEntitySpec)obj.TypeSpec;
                        typeSpec.GetMember(propMemberPath);

                        string propGroupName = GetPropertyGroupNameForProperty(typeSpec, propName);

                        // figure out the right object to set. If there is a group its that group, otherwise the base object
                        ISimProperty prop = null;
                        // A property without a group is looked up directly in Properties.
                        // Otherwise the group is matched by its caption, or its name when the
                        // caption is null. If no group matches, prop stays null and the change is
                        // dropped.
                        if (string.IsNullOrEmpty(propGroupName))
                        {
                            prop = Properties[propName];
                        }
                        else
                        {
                            ISimProperty group = null;
                            foreach (ISimProperty candidate in (IEnumerable<ISimProperty>)Properties)
                            {
                                if (candidate is SimPropertyGroup)
                                {
                                    string groupName = candidate.Caption ?? candidate.Name;
                                    if (propGroupName == groupName)
                                    {
                                        group = candidate;
                                        break;
                                    }
                                }
                            }

                            if (group != null)
                            {
                                prop = ((SimPropertyGroup)group).Properties[propName];
                            }
                        }

                        if (prop != null)
                        {
                            // need special handling for lists resulting from a multi chooser. This is a list which must be treated especially
                            if (prop.Control.ToLower().Equals("select"))
                            {
                                if (propValue is System.Collections.ICollection)
                                {
                                    ICollection c = propValue as ICollection;
                                    foreach (object item in c)
                                    {
                                        prop.Value = item;
                                    }
                                }
                                else
                                {
                                    prop.Value = propValue;
                                }
                            }
                            else
                            {
                                // handle units
                                if (prop.HasUnit && propValue is Quantity)
                                {
                                    propValue = ((Quantity)propValue).Value;
                                }
                                prop.Value = propValue;
                            }

                            // Apply and Validate exist only on the concrete SimProperty, so other
                            // ISimProperty types skip them.
                            SimProperty simProp = prop as SimProperty;
                            if (simProp != null)
                            {
                                simProp.Apply();
                                simProp.Validate();
                            }
                        }
                        
                    }
                }
                finally
                {
                    this.SettingPropertyFromSchematic = false;
                }                
            }
        }

        /// <summary>
        /// Takes the first "ACTObject" reference in the task's container while holding a read lock
        /// on it. It is virtual so subclasses can return more references; PropertiesModifiedFromACT
        /// writes to the first one whose spec has the property.
        /// </summary>
        protected virtual IEnumerable<DataReference> GetSchematicPropertyObjects()
        {
            List<DataReference> drefs = new List<DataReference>();

            IQueryContext ctx = CurrentContext.AsQueryContext;
            DataContainerReference internalObjectContainer = (DataContainerReference)this.InternalObject;

            using (ctx.ContainerReadLock(internalObjectContainer))
            {
                DataReference objectRef = ctx.Project.GetDataReferencesByType(internalObjectContainer, "ACTObject")[0];

                if (objectRef != null) 
                    drefs.Add(objectRef);
            }

            return drefs;
        }

        public IEnumerable<ITask> SourceTasks
        {
            get
            {
                List<ITask> sourceTasks = new List<ITask>();

                IEnumerable<object> srcTasks = GetSourceTasksQuery.InvokeAndWait(this);

                foreach (var srcTask in srcTasks)
                {
                    // The "as" cast turns any result that is not a workflow Task into a null entry
                    // instead of throwing.
                    sourceTasks.Add((ITask)(srcTask as Melmedex.ACT.WorkBench.Automation.Workflows.Task));
                }

                return sourceTasks;
            }
        }

        public IEnumerable<ITask> TargetTasks
        {
            get
            {
                List<ITask> targetTasks = new List<ITask>();

                IEnumerable<object> tgtTasks = GetTargetTasksQuery.InvokeAndWait(this);

                foreach (var tgtTask in tgtTasks)
                {
                    // Same conversion as SourceTasks: a result of another type becomes a null
                    // entry.
                    targetTasks.Add((ITask)(tgtTask as Melmedex.ACT.WorkBench.Automation.Workflows.Task));
                }

                return targetTasks;
            }
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public virtual IPropertyCollection GetProperties()
        {
            return Properties;
        }

        public virtual IEnumerable<ISimProperty> GetAllProperties()
        {
            return AllProperties;
        }

        public IDictionary<string, List<object>> InputData
        {
            get
            {
                // Null when no container is attached.
                if (InternalObject is DataContainerReference)
                    return GetInputDataQuery.InvokeAndWait(InternalObject as DataContainerReference);
                return null;
            }
        }

        public IDictionary<string, List<object>> OutputData
        {
            get
            {
                if (InternalObject is DataContainerReference)
                    return GetOutputDataQuery.InvokeAndWait(InternalObject as DataContainerReference);
                return null;
            }
        }

        public TaskTemplate Template { get { return this.SimDataDefinition as TaskTemplate; } }

        public TaskGroup TaskGroup
        {
            get { return _taskGroup; }
            internal set
            {
                _taskGroup = value;
            }
        }

        public override void OnRemove()
        {
            // Detaches from its group and template before the base removal runs.
            if (TaskGroup != null)
            {
                TaskGroup.RemoveChildTask(this);
            }
            if (Template != null)
            {
                Template.RemoveChildTask(this);
            }
            base.OnRemove();
        }
    }
}
