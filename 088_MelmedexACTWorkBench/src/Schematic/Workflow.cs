using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.SimData;

using Melmedex.ACT.Interfaces.Workflow;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// Represents a workflow that is attached to an Extension in ACT.
    /// The Extension developer could choose to subscribe callbacks to the
    /// various design point and task events of the Project Schematic.
    /// </summary>
    public class Workflow : SimEntity
    {
        /// <summary>
        /// Tasks that make up the Project Schematic instance
        /// </summary>
        public List<TaskTemplate> Tasks;

        /// <summary>
        /// The task groups that make up the Project Schematic instance
        /// </summary>
        public List<TaskGroupTemplate> TaskGroups;

        /// <summary>
        /// Published to allow Simulation Workflow callback before the current design point is changed to another design point.
        /// </summary>
        [DataModelCallbackMap("OnBeforeDesignPointChanged")]
        public ActionCallback OnBeforeDesignPointChanged;

        /// <summary>
        /// Published to allow Simulation Workflow callback after the current design point is changed to another design point.
        /// </summary>
        [DataModelCallbackMap("OnAfterDesignPointChanged")]
        public ActionCallback OnAfterDesignPointChanged;

        /// <summary>
        /// Published to allow Extension extension point to reset a task before the ProjectSchematic
        /// requests it.
        /// </summary>
        [SchematicCallback("OnBeforeTaskReset", Action = SchematicCallbackName.Reset)]
        public OrderableActionCallback<ITask> OnBeforeTaskReset;

        /// <summary>
        /// Published to allow Extension extension point to reset a task after the ProjectSchematic
        /// has manually requested it.
        /// </summary>
        [SchematicCallback("OnAfterTaskReset", Action = SchematicCallbackName.Reset)]
        public OrderableActionCallback<ITask> OnAfterTaskReset;

        /// <summary>
        /// Published to allow Extension extension point to refresh a task before the ProjectSchematic
        /// requests it during design point update or an automatic state transition.
        /// </summary>
        [SchematicCallback("OnBeforeTaskRefresh", Action = SchematicCallbackName.Refresh)]
        public OrderableActionCallback<ITask> OnBeforeTaskRefresh;

        /// <summary>
        /// Published to allow Extension extension point to refresh a task after the ProjectSchematic
        /// has requested it during design point update or an automatic state transition.
        /// </summary>
        [SchematicCallback("OnAfterTaskRefresh", Action = SchematicCallbackName.Refresh)]
        public OrderableActionCallback<ITask> OnAfterTaskRefresh;

        /// <summary>
        /// Published to allow Extension extension point to update a task before the ProjectSchematic
        /// requests it during update all design points or an individual design point update.
        /// </summary>
        [SchematicCallback("OnBeforeTaskUpdate", Action = SchematicCallbackName.Update)]
        public OrderableActionCallback<ITask> OnBeforeTaskUpdate;

        /// <summary>
        /// Published to allow Extension extension point to update a task after the ProjectSchematic
        /// has requested it during update all design points or an individual design point update.
        /// </summary>
        [SchematicCallback("OnAfterTaskUpdate", Action = SchematicCallbackName.Update)]
        public OrderableActionCallback<ITask> OnAfterTaskUpdate;

        /// <summary>
        /// Published to allow Extension extension point prepare itself to be duplicated
        /// </summary>
        [SchematicCallback("OnBeforeTaskDuplicate", Action = SchematicCallbackName.Duplicate)]
        public OrderableActionCallback<ITask> OnBeforeTaskDuplicate;

        /// <summary>
        /// Published to allow Extension extension point tidy-up after it is duplicated
        /// </summary>
        [SchematicCallback("OnAfterTaskDuplicate", Action = SchematicCallbackName.Duplicate)]
        public OrderableActionCallback<ITask> OnAfterTaskDuplicate;

        /// <summary>
        /// Published to allow Extension extension point notification before sources change
        /// </summary>
        [SchematicCallback("OnBeforeTaskSourcesChanged", Action = SchematicCallbackName.SourcesChanged)]
        public OrderableActionCallback<ITask> OnBeforeTaskSourcesChanged;

        /// <summary>
        /// Published to allow Extension extension point notification after sources change
        /// </summary>
        [SchematicCallback("OnAfterTaskSourcesChanged", Action = SchematicCallbackName.SourcesChanged)]
        public OrderableActionCallback<ITask> OnAfterTaskSourcesChanged;

        /// <summary>
        /// Published to allow Extension extension point notification before task creation
        /// </summary>
        [SchematicCallback("OnBeforeTaskCreation", Action = SchematicCallbackName.Create)]
        public OrderableActionCallback<ITask> OnBeforeTaskCreation;

        /// <summary>
        /// Published to allow Extension extension point notification after task creation
        /// </summary>
        [SchematicCallback("OnAfterTaskCreation", Action = SchematicCallbackName.Create)]
        public OrderableActionCallback<ITask> OnAfterTaskCreation;

        /// <summary>
        /// Published to allow Extension extension point notification before task deletion
        /// </summary>
        [SchematicCallback("OnBeforeTaskDeletion", Action = SchematicCallbackName.Delete)]
        public OrderableActionCallback<ITask> OnBeforeTaskDeletion;

        /// <summary>
        /// Published to allow Extension extension point notification after task deletion
        /// </summary>
        [SchematicCallback("OnAfterTaskDeletion", Action = SchematicCallbackName.Delete)]
        public OrderableActionCallback<ITask> OnAfterTaskDeletion;

        /// <summary>
        /// Published to allow Extension extension point ability to abort/alter behavior of transfering source task
        /// </summary>
        [SchematicCallback("OnBeforeTaskCanUseTransfer", Action = SchematicCallbackName.CanUseTransfer)]
        public OrderableActionCallback<Melmedex.ACT.WorkBench.Automation.Workflows.TaskTemplate, Melmedex.ACT.WorkBench.Automation.Workflows.TaskTemplate> OnBeforeTaskCanUseTransfer;

        /// <summary>
        /// Published to allow Extension extension point ability to abort/alter behavior of transfering source task
        /// </summary>
        [SchematicCallback("OnAfterTaskCanUseTransfer", Action = SchematicCallbackName.CanUseTransfer)]
        public OrderableFuncCallback<Melmedex.ACT.WorkBench.Automation.Workflows.TaskTemplate, Melmedex.ACT.WorkBench.Automation.Workflows.TaskTemplate, object, object> OnAfterTaskCanUseTransfer;

        /// <summary>
        /// Published to allow Extension extension point ability to abort/alter behavior of duplicating a task
        /// </summary>
        [SchematicCallback("OnBeforeTaskCanDuplicate", Action = SchematicCallbackName.CanDuplicate)]
        public OrderableActionCallback 
            OnBeforeTaskCanDuplicate;

        /// <summary>
        /// Published to allow Extension extension point ability to abort/alter behavior of duplicating a task
        /// </summary>
        [SchematicCallback("OnAfterTaskCanDuplicate", Action = SchematicCallbackName.CanDuplicate)]
        public OrderableFuncCallback<object, object> OnAfterTaskCanDuplicate;

        /// <summary>
        /// Published to allow Extension extension point to set a task's status before the ProjectSchematic
        /// requests it during GetStatus
        /// </summary>
        [SchematicCallback("OnBeforeTaskStatus", Action = SchematicCallbackName.GetStatus)]
        public OrderableActionCallback<ITask> OnBeforeTaskStatus;

        /// <summary>
        /// Published to allow Extension extension point to override a task's status after the ProjectSchematic
        /// had requested it.
        /// </summary>
        [SchematicCallback("OnAfterTaskStatus", Action = SchematicCallbackName.GetStatus)]
        public OrderableFuncCallback<ITask, object, object> OnAfterTaskStatus;

        /// <summary>
        /// Published to allow Extension extension point to provide properties to tasks
        /// before the ProjectSchematic requests it during GetProperties
        /// </summary>
        [SchematicCallback("OnBeforeTaskPropertyRetrieval", Action = SchematicCallbackName.GetProperties)]
        public OrderableActionCallback<ITask> OnBeforeTaskPropertyRetrieval;

        /// <summary>
        /// Published to allow Extension extension point to provide properties to tasks
        /// after the ProjectSchematic requested it during GetProperties
        /// </summary>
        [SchematicCallback("OnAfterTaskPropertyRetrieval", Action = SchematicCallbackName.GetProperties)]
        public OrderableFuncCallback<ITask, object, object> OnAfterTaskPropertyRetrieval;

        /// <summary>
        /// Constructor - creates the workflow and reads its tasks and task groups from the extension definition
        /// </summary>
        /// <param name="workflow">The workflow extension definition that knows how to map between the Data Model and Object model</param>
        public Workflow(Core.Workflow.WorkflowExtensionDefinition workflow)
            : this(workflow.Extension.SimulationDataManager)
        {
            // Runs after the chained constructors, so Tasks and TaskGroups already exist when
            // ReadDataModel appends to them.
            ReadDataModel(workflow.Extension, workflow.DataModel);
        }

        /// <summary>
        /// Constructor - sets manager (needed for the generic DataMigration mechanism) and get a new unique Id
        /// </summary>
        /// <param name="manager">The SimulationDataManager do use</param>
        public Workflow(SimDataManager manager)
            : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }

        /// <summary>
        /// Constructor - sets manager (needed for the generic DataMigration mechanism) and sets
        /// up the ID of the new object
        /// </summary>
        /// <param name="manager">The SimulationDataManager do use</param>
        /// <param name="id">The unique ID of this object</param>
        public Workflow(SimDataManager manager, int id)
            : base(manager, id)
        {
            // Both lists are created here so every constructor path, including the data migration
            // one with no definition to read, yields non-null collections.
            this.Tasks = new List<TaskTemplate>();
            this.TaskGroups = new List<TaskGroupTemplate>();
        }
        
        /// <summary>
        /// Used during Simulation Workflow Extension's SimulationWorkflowInitialization callback
        /// for SchematicCallback methods to determine if there
        /// are any SchematicCallbacks to be subscribed to.
        /// </summary>
        internal bool CheckForSchematicCallbacks()
        {
            // Only fields carrying SchematicCallbackAttribute count; fields marked only with
            // DataModelCallbackMap, such as the design point callbacks, are ignored here. The
            // query is lazy, so the reflection runs when Count is evaluated below.
            var fields = from f in GetType().GetFields() where f.HasAttribute<SchematicCallbackAttribute>() select f;
            // A field counts as subscribed only when the extension assigned it a callback; an
            // unassigned field stays null and is filtered out.
            var lamdaList = from f in fields where (f.GetValue(this) != null) select f;

            // The query result itself is never null; the Count check is what decides, so a
            // workflow with no assigned schematic callbacks returns false.
            return lamdaList != null && lamdaList.Count() > 0;
        }

        /// <summary>
        /// Returns each SchematicCallbackName once, in the order the fields are first met, even
        /// when a before and an after callback share the same Action. For example, with
        /// OnBeforeTaskReset and OnAfterTaskReset both set, Reset appears a single time. Returns an
        /// empty list when nothing is subscribed.
        /// </summary>
        internal IEnumerable<SchematicCallbackName> GetSubscribedSchematicCallbackActions()
        {

            List<SchematicCallbackName> collection = new List<SchematicCallbackName>();
            var fields = from f in GetType().GetFields() where f.HasAttribute<SchematicCallbackAttribute>() select f;
            var lamdaList = from f in fields where (f.GetValue(this) != null) select f;
            if (lamdaList != null && lamdaList.Count() > 0)
            {
                // Reads a single SchematicCallbackAttribute per field; the attribute allows
                // multiple use, but each field here is declared with exactly one.
                var actions = lamdaList.Select(f => f.GetSingleAttribute<SchematicCallbackAttribute>().Action);
                if (actions != null)
                {
                    foreach (var action in actions)
                    {
                        // Duplicate actions are skipped so callers subscribe to each schematic
                        // action only once.
                        if (!collection.Contains(action))
                        {
                            collection.Add(action);
                        }
                    }
                }
            }   
            return collection;    
        }

        /// <summary>
        /// Read the Data Model into the ACT object model
        /// </summary>
        private void ReadDataModel(Core.Extension extension, Core.XmlDataModel.Workflow dataModel)
        {
            // The base mapping is applied first, filling attribute-mapped members such as
            // Contexts, before the tasks and task groups are built.
            ReadDataModel(dataModel);
            // Tasks and task groups are optional in the data model; when either is absent, its
            // list stays empty because the constructor already created it.
            if (dataModel.Tasks != null)
            {
                foreach (var taskDef in dataModel.Tasks.TaskDefinitions)
                {
                    // Each definition is paired with the owning extension so every template can
                    // resolve its callbacks against that extension.
                    Tasks.Add(new TaskTemplate(new TaskExtensionDefinition() { DataModel = taskDef, Extension = extension }));
                }
            }
            if (dataModel.TaskGroups != null)
            {
                foreach (var taskGroupDef in dataModel.TaskGroups.Groups)
                {
                    TaskGroups.Add(new TaskGroupTemplate(new TaskGroupExtensionDefinition() { DataModel = taskGroupDef, Extension = extension }));
                }
            }
        }

        /// <summary>
        /// Stores the contexts specified in this schematic template
        /// </summary>
        [DataModelAttributeMap("Contexts")]
        public string[] Contexts { get; set; }
    }
    /// <summary>
    /// An Attibute to specify which fields of the Workflow class are SchematicCallback mappings. The field holds a callback
    /// that is called before or after certain events happen to tasks inside the Project Schematic; the Action parameter
    /// identifies which event the callback belongs to.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SchematicCallbackAttribute : DataModelCallbackMapAttribute
    {
        /// <summary> The Project Schematic Callback Name to subscribe to </summary>
        public SchematicCallbackName Action { get; set; }

        /// <summary> A mapping between a delegate method and an ACT XML element.
        /// The mapping is provided in the DataModelCallbackMapAttribute class. </summary>
        /// <param name="propertyName">the property name to be used to map manual XML to package XML</param>
        public SchematicCallbackAttribute(string propertyName) : base(propertyName) { }
    }
}
